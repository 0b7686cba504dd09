internal partial class LocalTable : ResourceTable {
	internal LocalTable(RecordContext context) : base(context) {
	}
	/// <summary>
	/// Row 0 is skipped, so the count written is one less than the list size. ReadTable appends
	/// rows after whatever is already in the list.
	/// </summary>
	internal override void WriteTable(Writer writer) {
		writer.Write(this.entries.Count - 1);
		for (int i = 1; i < this.entries.Count; i++) {
			LocalTable.LocalEntry entry = this.entries[i] as LocalTable.LocalEntry;
			writer.Write(entry.Code);
			writer.Write(entry.Attributes);
			writer.Write(entry.Visibility);
			writer.Write(entry.Storage);
			writer.Write(entry.Kind);
			writer.Write(entry.Offset);
			writer.Write(entry.Length);
			// Field order must match ReadTable exactly.
			writer.Write(entry.IsExported);
		}
	}
	internal override void ReadTable(InputStream reader) {
		for (int count = reader.ReadInt32(), i = 0; i < count; i++) {
			LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
			entry.Code = reader.ReadByte();
			entry.Attributes = reader.ReadByte();
			entry.Visibility = reader.ReadByte();
			entry.Storage = reader.ReadByte();
			entry.Kind = reader.ReadByte();
			entry.Offset = reader.ReadInt32();
			entry.Length = reader.ReadInt32();
			entry.IsExported = reader.ReadBoolean();
			this.entries.Add(entry);
		}
	}
	internal partial class LocalEntry {
		internal byte Kind;
		internal int Offset;
		internal int Length;
		internal bool IsExported;
	}
}
