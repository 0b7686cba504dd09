internal partial class MethodImplTable : RecordBase {
    private bool smallTypeIndex;
    private bool smallMethodIndex;
    internal MethodImplTable(ModuleContext x) : base(x) {
    }
    internal override BlockKind RecordType {
	get {
	    return BlockKind.MethodImpl;
	}
    }
    internal override void ReadEntries(ByteReader x) {
	bool y = Options.TypeDefTable.FitsIn16Bits();
	// Coded index: the low bit selects the method table
	bool @as = Options.MethodTable.FitsIn15Bits() && Options.MemberRefTable.FitsIn15Bits();
	for (int by = 0; by < this.Count; by++) {
	    MethodImplTable.MethodImplRow @do = new MethodImplTable.MethodImplRow();
	    @do.Class = x.ReadCount(y);
	    int @if = x.ReadCount(@as);
	    // The low bit selects the table: 0 picks table 6 and 1 picks table 10. Since x & 1 is
	    // always 0 or 1, the default case is never reached.
	    int @in = @if & 1;
	    int @is = @in;
	    switch (@is) {
	    case 0:
		@do.BodyTable = 6;
		break;

	    case 1:
		@do.BodyTable = 10;
		break;

	    default:
		@do.BodyTable = 255;
		break;
	    }
	    // Example: a coded value of 7 gives tag 1 (table 10) and row 3.
	    @do.Body = (int)((uint)@if >> 1);
	    @if = x.ReadCount(@as);
	    @in = @if & 1;
	    @is = @in;
	    switch (@is) {
	    case 0:
		@do.DeclarationTable = 6;
		break;

	    case 1:
		@do.DeclarationTable = 10;
		break;

	    default:
		@do.DeclarationTable = 255;
		break;
	    }
	    @do.Declaration = (int)((uint)@if >> 1);
	    this.Entries.Add(@do);
	}
    }
    internal override void ComputeSize() {
	this.smallTypeIndex = Options.TypeDefTable.FitsIn16Bits();
	this.smallMethodIndex = Options.MethodTable.FitsIn15Bits() && Options.MemberRefTable.FitsIn15Bits();
	// One type index plus two coded indices. Example: all small gives 2 + 2*2 = 6 bytes.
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
