internal partial class FlagTable : ResourceTable {
    internal partial class FlagEntry {
	// Fields
	internal byte Flag;
	internal int First;
	internal int Second;
    }
    internal FlagTable(RecordContext x) : base(x) {
    }
    // Serialize
    internal override void WriteTable(Writer x) {
	// Slot 0 is not written.
	x.Write(entries.Count - 1);
	for (int y=1; y< entries.Count; y++) {
	    FlagTable.FlagEntry @as = entries[y] as FlagTable.FlagEntry;
	    x.Write(@as.First);
	    // The flag byte sits between the two ints, and ReadTable must read them in the same order.
	    x.Write(@as.Flag);
	    x.Write(@as.Second);
	}
    }
    // Deserialize
    internal override void ReadTable(InputStream x) {
	for (int y=x.ReadInt32(), @as = 0; @as < y; @as++) {
	    FlagTable.FlagEntry by = new FlagTable.FlagEntry();
	    by.First = x.ReadInt32();
	    by.Flag = x.ReadByte();
	    by.Second = x.ReadInt32();
	    entries.Add(by);
	}
    }
}
