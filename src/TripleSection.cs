internal class TripleSection : RecordBase {
	internal TripleSection(ModuleContext context) : base(context) {
	}
	internal override BlockKind RecordType {
		get {
			return BlockKind.AssemblyOS;
		}
	}
	/// <summary>
	/// Each entry is three unsigned 32-bit values, PlatformId, MajorVersion and MinorVersion: 12
	/// bytes, matching ComputeSize.
	/// </summary>
	internal override void ReadEntries(ByteReader reader) {
		for (int i = 0; i < this.Count; i++) {
			TripleSection.Triple row = new TripleSection.Triple();
			row.PlatformId = reader.ReadUInt32();
			row.MajorVersion = reader.ReadUInt32();
			row.MinorVersion = reader.ReadUInt32();
			this.Entries.Add(row);
		}
	}
	internal override void ComputeSize() {
		this.ComputedSize = 12;
	}
	internal class Triple {
		internal uint PlatformId;
		internal uint MajorVersion;
		internal uint MinorVersion;
	}
}
