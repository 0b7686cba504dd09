internal partial class FlagTable : ResourceTable {
    internal partial class FlagEntry {
	internal byte Flag;
	internal int First;
	internal int Second;
    }
    internal FlagTable(RecordContext context) : base(context) {
    }
    internal override void WriteTable(Writer writer) {
	// The written count leaves out entry 0, and the loop starts at 1, so slot 0 is never stored.
	writer.Write(entries.Count - 1);
	for (int i=1; i< entries.Count; i++) {
	    FlagTable.FlagEntry entry = entries[i] as FlagTable.FlagEntry;
	    // Each record is written as First, Flag, Second, and ReadTable must read the fields back
	    // in this same order.
	    writer.Write(entry.First);
	    writer.Write(entry.Flag);
	    writer.Write(entry.Second);
	}
    }
    internal override void ReadTable(InputStream reader) {
	// Each entry that is read is appended after any entries already in the list.
	for (int count=reader.ReadInt32(), index = 0; index < count; index++) {
	    FlagTable.FlagEntry entry = new FlagTable.FlagEntry();
	    entry.First = reader.ReadInt32();
	    entry.Flag = reader.ReadByte();
	    entry.Second = reader.ReadInt32();
	    entries.Add(entry);
	}
    }
}
