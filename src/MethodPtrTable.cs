/// <summary>
/// A table whose rows each hold one method index. The index is read in the narrow form when the
/// method table fits in 16 bits, and ComputeSize applies the same test so the row size matches what
/// ReadEntries reads.
/// </summary>
internal class MethodPtrTable : RecordBase {
    internal class MethodPtrRow {
	internal int Method;
    }
    private bool smallIndex;
    internal MethodPtrTable(ModuleContext context) : base(context) {
    }
    internal override BlockKind RecordType {
	get {
	    return BlockKind.MethodPtr;
	}
    }
    internal override void ReadEntries(ByteReader reader) {
	bool small = Options.MethodTable.FitsIn16Bits();
	for (int i = 0; i < this.Count; i++) {
	    MethodPtrTable.MethodPtrRow row = new MethodPtrTable.MethodPtrRow();
	    row.Method = reader.ReadCount(small);
	    this.Entries.Add(row);
	}
    }
    internal override void ComputeSize() {
	this.smallIndex = Options.MethodTable.FitsIn16Bits();
	this.ComputedSize = this.GetIndexSize(this.smallIndex);
    }
}
