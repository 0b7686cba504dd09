/// <summary>
/// A resource table of 64-bit values. WriteTable writes the number of entries after slot 0, then
/// each value from index 1 on. ReadTable reads a 32-bit count, then that many Int64 values, and
/// appends each one.
/// </summary>
internal class LongValueTable : ResourceTable {
    internal LongValueTable(RecordContext context) : base(context) {
    }
    internal override void WriteTable(Writer writer) {
	writer.Write(entries.Count - 1);
	for (int i = 1; i < entries.Count; i++) {
	    LongValueTable.LongEntry entry = entries[i] as LongValueTable.LongEntry;
	    writer.Write(entry.Value);
	}
    }
    internal override void ReadTable(InputStream input) {
	for (int count = input.ReadInt32(), i = 0; i < count; i++) {
	    LongValueTable.LongEntry entry = new LongValueTable.LongEntry();
	    entry.Value = input.ReadInt64();
	    entries.Add(entry);
	}
    }
    internal class LongEntry {
	internal long Value;
    }
}
