internal class TripleSection : RecordBase {
	internal TripleSection(ModuleContext context) : base(context) {
	}
	internal override BlockKind RecordType {
		get {
			return BlockKind.Triples;
		}
	}
	/// <summary>
	/// Each entry is three unsigned 32-bit values read in the order start, end, target, which is 12
	/// bytes and matches ComputeSize.
	/// </summary>
	internal override void ReadEntries(ByteReader reader) {
		for (int i = 0; i < this.Count; i++) {
			TripleSection.Triple triple = new TripleSection.Triple();
			triple.Start = reader.ReadUInt32();
			triple.End = reader.ReadUInt32();
			triple.Target = reader.ReadUInt32();
			this.Entries.Add(triple);
		}
	}
	internal override void ComputeSize() {
		this.ComputedSize = 12;
	}
	internal class Triple {
		internal uint Start;
		internal uint End;
		internal uint Target;
	}
}
