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
    /// Reads Count rows, each a 16-bit flags value, a name index whose width follows
    /// SmallStringIndexes, and a coded type index. The coded index uses the small width only when
    /// all three type tables fit in 14 bits.
    /// </summary>
    internal override void ReadEntries(ByteReader reader) {
        bool smallName = Options.HeaderInfo.SmallStringIndexes();
        bool smallIndex = Options.TypeDefReader.FitsIn14Bits() && Options.TypeRefReader.FitsIn14Bits() && Options.TypeSpecReader.FitsIn14Bits();
        for (int i = 0; i < Count; i++) {
            RecordTableBuilder.Record record = new RecordTableBuilder.Record();
            record.Flags = reader.ReadUInt16();
            record.NameIndex = reader.ReadCount(smallName);
            int coded = reader.ReadCount(smallIndex);
            // The low two bits pick the table the index refers to; tag 3 has no table and becomes
            // Invalid.
            int tag = coded & 3;
            switch (tag) {
            case 0:
                record.EventTypeTable = BlockKind.TypeDef;
                break;
            case 1:
                record.EventTypeTable = BlockKind.TypeRef;
                break;
            case 2:
                record.EventTypeTable = BlockKind.TypeSpec;
                break;
            default:
                record.EventTypeTable = BlockKind.Invalid;
                break;
            }
            // Example: coded 0x0009 gives tag 1 (TypeRef) and EventTypeIndex 2.
            record.EventTypeIndex = (int)((uint)coded >> 2);
            Entries.Add(record);
        }
    }
    internal override void ComputeSize() {
        // This is the same three-table test ReadEntries uses, because two bits of the coded value
        // hold the tag and the row index must fit in what remains.
        this.smallTypeIndex = Options.TypeDefReader.FitsIn14Bits() && Options.TypeRefReader.FitsIn14Bits() && Options.TypeSpecReader.FitsIn14Bits();
        // Row size: 2 for the 16-bit flags, plus the widths GetIndexSize returns for the name
        // index and the coded type index.
        ComputedSize = 2 + this.GetIndexSize(UseLongOffset) + this.GetIndexSize(this.smallTypeIndex);
    }
    internal partial class Record {
        /// <summary>
        /// EventTypeTable and EventTypeIndex are the two decoded parts of the coded type index.
        /// </summary>
        internal BlockKind EventTypeTable;
        internal ushort Flags;
        internal int NameIndex;
        internal int EventTypeIndex;
        public Record() {
        }
    }
}
