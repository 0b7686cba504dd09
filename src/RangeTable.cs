/// <summary>
/// The exception clauses of all method bodies; each method holds a run of them (Limit, Rank).
/// </summary>
internal class RangeTable : ResourceTable {
    internal RangeTable(RecordContext context) : base(context) {
    }
    internal override void WriteTable(Writer writer) {
	// Slot 0 is not written, matching the other resource tables.
	writer.Write(entries.Count - 1);
	for (int i=1; i< entries.Count; i++) {
	    RangeTable.RangeEntry entry = entries[i] as RangeTable.RangeEntry;
	    // The fields are written in the same order ReadTable reads them: a flags byte, four ints,
	    // then the catch type token.
	    writer.Write(entry.Flags);
	    writer.Write(entry.TryStart);
	    writer.Write(entry.TryLength);
	    writer.Write(entry.HandlerStart);
	    writer.Write(entry.HandlerLength);
	    writer.Write(entry.CatchType);
	}
    }
    internal override void ReadTable(InputStream input) {
	for (int count = input.ReadInt32(), i = 0; i < count; i++) {
	    RangeTable.RangeEntry entry = new RangeTable.RangeEntry();
	    entry.Flags = input.ReadByte();
	    entry.TryStart = input.ReadInt32();
	    entry.TryLength = input.ReadInt32();
	    entry.HandlerStart = input.ReadInt32();
	    entry.HandlerLength = input.ReadInt32();
	    entry.CatchType = input.ReadUInt32();
	    entries.Add(entry);
	}
    }
    internal void Add(EntryTable.EntryRecord method, uint clauseFlags, int tryStart, int tryLength, int handlerStart,
		     int handlerLength, uint catchType) {
	RangeTable.RangeEntry entry = new RangeTable.RangeEntry();
	entry.TryStart = tryStart;
	entry.TryLength = tryLength;
	entry.HandlerStart = handlerStart;
	entry.HandlerLength = handlerLength;
	entry.CatchType = catchType;
	byte flags = 0;
	// Only the low three bits of clauseFlags are kept; other bits are dropped. Flag 4 also sets
	// the kind of method to 5.
	if ((clauseFlags & 1U) != 0U) {
	    flags |= 1;
	}
	if ((clauseFlags & 2U) != 0U) {
	    flags |= 2;
	}
	if ((clauseFlags & 4U) != 0U) {
	    flags |= 4;
	    method.SetKind(5);
	}
	entry.Flags = flags;
	entries.Add(entry);
    }

    internal class RangeEntry {
	internal byte Flags;
	internal int TryStart;
	internal int TryLength;
	internal int HandlerStart;
	internal int HandlerLength;
	internal uint CatchType;
	internal bool IsFilter() {
	    return (Flags & 1) != 0;
	}
	internal bool IsFinally() {
	    return (Flags & 2) != 0;
	}
	internal bool IsFault() {
	    return (Flags & 4) != 0;
	}
    }
}
