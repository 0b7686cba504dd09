internal class MethodPtrTable : RecordBase {
    internal class MethodPtrRow {
	internal int Method;
    }
    private bool smallIndex;
    internal MethodPtrTable(ModuleContext x) : base(x) {
    }
    internal override BlockKind RecordType {
	get {
	    return BlockKind.MethodPtr;
	}
    }
    internal override void ReadEntries(ByteReader x) {
	// Each row holds a single index into the method table; it takes 2 bytes when that table fits
	// in 16 bits.
	bool y = Options.MethodTable.FitsIn16Bits();
	for (int @as = 0; @as < this.Count; @as++) {
	    MethodPtrTable.MethodPtrRow by = new MethodPtrTable.MethodPtrRow();
	    by.Method = x.ReadCount(y);
	    this.Entries.Add(by);
	}
    }
    internal override void ComputeSize() {
	this.smallIndex = Options.MethodTable.FitsIn16Bits();
	// The size is one index width, and it must use the same test as ReadEntries.
	this.ComputedSize = this.GetIndexSize(this.smallIndex);
    }
}
