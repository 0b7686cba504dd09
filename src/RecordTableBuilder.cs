internal partial class RecordTableBuilder : RecordBase {
    private bool smallTypeIndex;
    internal RecordTableBuilder(ModuleContext context) : base(context) {
    }
    internal override BlockKind RecordType {
        get {
            return BlockKind.Event;
        }
    }
    /// <summary>
    /// Each row is a 2-byte Flags field, a name index, then a coded type index whose low two bits
    /// pick the table.
    /// </summary>
    internal override void ReadEntries(ByteReader reader) {
        bool wideNames = Options.HeaderInfo._3();
        // A coded index gives two bits to the tag, so it fits in 2 bytes only when all three
        // tables fit in 14 bits (16 - 2).
        bool smallIndex = Options.Section3Reader.FitsIn14Bits() && Options.Section2Reader.FitsIn14Bits() && Options.Section28Reader.FitsIn14Bits();
        for (int i = 0; i < Count; i++) {
            RecordTableBuilder.Record record = new RecordTableBuilder.Record();
            record.Flags = reader.ReadUInt16();
            record.NameIndex = reader.ReadCount(wideNames);
            int coded = reader.ReadCount(smallIndex);
            // Tag 0 is TypeDef, 1 is TypeRef and 2 is TypeSpec. Tag 3 becomes Invalid, and the row
            // is still added.
            int tag = coded & 3;
            int selector = tag;
            switch (selector) {
            case 0:
                record.TypeTable = BlockKind.TypeDef;
                break;
            case 1:
                record.TypeTable = BlockKind.TypeRef;
                break;
            case 2:
                record.TypeTable = BlockKind.TypeSpec;
                break;
            default:
                record.TypeTable = BlockKind.Invalid;
                break;
            }
            // Example: coded 0x0009 gives tag 1 (TypeRef) and TypeIndex 2.
            record.TypeIndex = (int)((uint)coded >> 2);
            Entries.Add((object)record);
        }
    }
    internal override void ComputeSize() {
        // This must use the same test as ReadEntries, or the computed row size will not match the
        // bytes read.
        this.smallTypeIndex = Options.Section3Reader.FitsIn14Bits() && Options.Section2Reader.FitsIn14Bits() && Options.Section28Reader.FitsIn14Bits();
        ComputedSize = 2 + this.GetIndexSize(UseLongOffset) + this.GetIndexSize(this.smallTypeIndex);
    }
    internal partial class Record {
        internal BlockKind TypeTable;
        internal ushort Flags;
        internal int NameIndex;
        internal int TypeIndex;
        public Record() {
        }
    }
}
