/// <summary>
/// The exception clauses of all method bodies; each method holds a run of them (Limit, Rank).
/// </summary>
internal class RangeTable : ResourceTable {
    internal RangeTable(RecordContext x) : base(x) {
    }
    // Serialize
    internal override void WriteTable(Writer x) {
	// Slot 0 is not written, matching the other resource tables.
	x.Write(entries.Count - 1);
	for (int y=1; y< entries.Count; y++) {
	    RangeTable.RangeEntry @as = entries[y] as RangeTable.RangeEntry;
	    // The fields are written in the same order ReadTable reads them: a flags byte, four ints,
	    // then the catch type token.
	    x.Write(@as.Flags);
	    x.Write(@as.TryStart);
	    x.Write(@as.TryLength);
	    x.Write(@as.HandlerStart);
	    x.Write(@as.HandlerLength);
	    x.Write(@as.CatchType);
	}
    }
    // Deserialize
    internal override void ReadTable(InputStream x) {
	for (int y = x.ReadInt32(), @as = 0; @as < y; @as++) {
	    RangeTable.RangeEntry by = new RangeTable.RangeEntry();
	    by.Flags = x.ReadByte();
	    by.TryStart = x.ReadInt32();
	    by.TryLength = x.ReadInt32();
	    by.HandlerStart = x.ReadInt32();
	    by.HandlerLength = x.ReadInt32();
	    by.CatchType = x.ReadUInt32();
	    entries.Add(by);
	}
    }
    // Add a record
    internal void Add(EntryTable.EntryRecord x, uint y, int @as, int by, int @do,
		     int @if, uint @in) {
	RangeTable.RangeEntry @is = new RangeTable.RangeEntry();
	@is.TryStart = @as;
	@is.TryLength = by;
	@is.HandlerStart = @do;
	@is.HandlerLength = @if;
	@is.CatchType = @in;
	// Mark up the flags
	byte on = 0;
	// Only the low three bits of y are kept; other bits are dropped. Bit 4 also changes the kind
	// of the given record to 5.
	if ((y & 1U) != 0U) {
	    on |= 1;
	}
	if ((y & 2U) != 0U) {
	    on |= 2;
	}
	if ((y & 4U) != 0U) {
	    on |= 4;
	    x.SetKind(5);
	}
	@is.Flags = on;
	entries.Add(@is);
    }

    internal class RangeEntry {
	// Fields
	internal byte Flags;
	internal int TryStart;
	internal int TryLength;
	internal int HandlerStart;
	internal int HandlerLength;
	internal uint CatchType;
	internal bool IsFilter() {
	    return (Flags & 1) != 0;
	}
	internal bool HasFlag2() {
	    return (Flags & 2) != 0;
	}
	internal bool HasFlag4() {
	    return (Flags & 4) != 0;
	}
    }
}
