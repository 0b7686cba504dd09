internal class LongValueTable : ResourceTable {
    internal LongValueTable(RecordContext x) : base(x) {
    }
    internal override void WriteTable(Writer x) {
	// Slot 0 of entries is never written, so the count excludes it and a table holding only that
	// slot writes a count of zero.
	x.Write(entries.Count - 1);
	for (int y = 1; y < entries.Count; y++) {
	    LongValueTable.LongEntry entry = entries[y] as LongValueTable.LongEntry;
	    x.Write(entry.Value);
	}
    }
    internal override void ReadTable(InputStream x) {
	// Read entries are appended after whatever is already present, so slot 0 is expected to exist
	// before reading.
	for (int count = x.ReadInt32(), i = 0; i < count; i++) {
	    LongValueTable.LongEntry entry = new LongValueTable.LongEntry();
	    entry.Value = x.ReadInt64();
	    entries.Add(entry);
	}
    }
    internal class LongEntry {
	internal long Value;
    }
}
