internal partial class FlagTable : ResourceTable {
    internal partial class FlagEntry {
	internal byte Flag;
	internal int First;
	internal int Second;
    }
    internal FlagTable(RecordContext x) : base(x) {
    }
    internal override void WriteTable(Writer x) {
	// Slot 0 is not written.
	x.Write(entries.Count - 1);
	for (int y=1; y< entries.Count; y++) {
	    FlagTable.FlagEntry entry = entries[y] as FlagTable.FlagEntry;
	    x.Write(entry.First);
	    // The flag byte sits between the two ints, and ReadTable must read them in the same order.
	    x.Write(entry.Flag);
	    x.Write(entry.Second);
	}
    }
    internal override void ReadTable(InputStream x) {
	for (int y=x.ReadInt32(), index = 0; index < y; index++) {
	    FlagTable.FlagEntry entry = new FlagTable.FlagEntry();
	    entry.First = x.ReadInt32();
	    entry.Flag = x.ReadByte();
	    entry.Second = x.ReadInt32();
	    entries.Add(entry);
	}
    }
}
