internal class LongValueTable : ResourceTable {
    internal LongValueTable(RecordContext x) : base(x) {
    }
    // Serialize
    internal override void WriteTable(Writer x) {
	// Slot 0 of entries is never written, so the count excludes it and a table holding only that
	// slot writes a count of zero.
	x.Write(entries.Count - 1);
	for (int y = 1; y < entries.Count; y++) {
	    LongValueTable.LongEntry @as = entries[y] as LongValueTable.LongEntry;
	    x.Write(@as.Value);
	}
    }
    // Deserialize
    internal override void ReadTable(InputStream x) {
	// Read entries are appended after whatever is already present, so slot 0 is expected to exist
	// before reading.
	for (int y = x.ReadInt32(), @as = 0; @as < y; @as++) {
	    LongValueTable.LongEntry by = new LongValueTable.LongEntry();
	    by.Value = x.ReadInt64();
	    entries.Add(by);
	}
    }
    internal class LongEntry {
	internal long Value;
    }
}
