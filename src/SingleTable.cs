/// <summary>
/// A table of float values. WriteTable writes the count without entry 0, then each value from index
/// 1 on, so a placeholder and three values give 3 and then three floats; ReadTable reads that count
/// and appends each value to entries.
/// </summary>
internal class SingleTable : ResourceTable {
	internal SingleTable(RecordContext context) : base(context) {
	}
	internal override void WriteTable(Writer writer) {
		writer.Write(this.entries.Count - 1);
		for (int i = 1; i < this.entries.Count; i++) {
			SingleTable.SingleEntry entry = this.entries[i] as SingleTable.SingleEntry;
			writer.Write(entry.Value);
		}
	}
	internal override void ReadTable(InputStream reader) {
		for (int count = reader.ReadInt32(), i = 0; i < count; i++) {
			SingleTable.SingleEntry entry = new SingleTable.SingleEntry();
			entry.Value = reader.ReadSingle();
			this.entries.Add(entry);
		}
	}
	internal class SingleEntry {
		internal float Value;
	}
}
