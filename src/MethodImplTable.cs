internal partial class MethodImplTable : RecordBase {
    private bool smallTypeIndex;
    private bool smallMethodIndex;
    internal MethodImplTable(ModuleContext context) : base(context) {
    }
    internal override BlockKind RecordType {
	get {
	    return BlockKind.MethodImpl;
	}
    }
    internal override void ReadEntries(ByteReader reader) {
	// Class is a plain index into the type-definition table, read in the narrow form when that
	// table fits in 16 bits.
	bool smallClass = Options.TypeDefTable.FitsIn16Bits();
	// Coded index: the low bit selects the method table
	bool smallMethod = Options.MethodTable.FitsIn15Bits() && Options.MemberRefTable.FitsIn15Bits();
	// Each row reads three indexes in order: class, body, then declaration.
	for (int i = 0; i < this.Count; i++) {
	    MethodImplTable.MethodImplRow row = new MethodImplTable.MethodImplRow();
	    row.Class = reader.ReadCount(smallClass);
	    int coded = reader.ReadCount(smallMethod);
	    // The low bit selects the table: 0 picks table 6 and 1 picks table 10. Since coded & 1 is
	    // always 0 or 1, the default case is never reached.
	    int tag = coded & 1;
	    switch (tag) {
	    case 0:
		row.BodyTable = (int)BlockKind.MethodDef;
		break;

	    case 1:
		row.BodyTable = (int)BlockKind.MemberRef;
		break;

	    default:
		row.BodyTable = (int)BlockKind.Invalid;
		break;
	    }
	    // The unsigned shift drops the tag bit and leaves the row index. For example, coded 9
	    // gives tag 1 (MemberRef) and index 4.
	    row.Body = (int)((uint)coded >> 1);
	    // The declaration uses the same coded encoding and the same width as the body.
	    coded = reader.ReadCount(smallMethod);
	    tag = coded & 1;
	    switch (tag) {
	    case 0:
		row.DeclarationTable = (int)BlockKind.MethodDef;
		break;

	    case 1:
		row.DeclarationTable = (int)BlockKind.MemberRef;
		break;

	    default:
		row.DeclarationTable = (int)BlockKind.Invalid;
		break;
	    }
	    row.Declaration = (int)((uint)coded >> 1);
	    this.Entries.Add(row);
	}
    }
    internal override void ComputeSize() {
	this.smallTypeIndex = Options.TypeDefTable.FitsIn16Bits();
	this.smallMethodIndex = Options.MethodTable.FitsIn15Bits() && Options.MemberRefTable.FitsIn15Bits();
	// A row is one class index plus two coded method indexes. ComputeSize uses the same width
	// tests as ReadEntries, so the size matches what is read.
	this.ComputedSize = this.GetIndexSize(this.smallTypeIndex) + this.GetIndexSize(this.smallMethodIndex) * 2;
    }
    internal partial class MethodImplRow {
	internal int Class;
	internal int BodyTable;
	internal int Body;
	internal int DeclarationTable;
	internal int Declaration;
    }
}
