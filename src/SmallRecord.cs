partial class SmallRecord : RecordBase
{
    /// <summary>
    /// Set by ComputeSize; ReadEntries works out the same width again from Options.
    /// </summary>
    private bool shortParent;

    internal SmallRecord(ModuleContext context) : base(context) {}

    internal override BlockKind RecordType  { get  { return BlockKind.FieldMarshal; } }

    internal override void ReadEntries(ByteReader reader)
    {
        // The parent index uses one bit as its table tag, so it fits in two bytes only when Field
        // and Param both have fewer than 32768 rows.
        bool parentIsShort = Options.FieldTable.FitsIn15Bits() && Options.ParamTable.FitsIn15Bits();
        bool blobIsShort = Options.HeaderInfo.SmallBlobIndexes();
        for (int i = 0; i < Count; ++i)
        {
            SmallRecord.SlotEntry entry = new SmallRecord.SlotEntry();
            // Bit 0 selects the table, 4 (Field) or 8 (Param), and the rest is the index. For example,
            // 4 gives tag 0, table 4 and index 2.
            int value = reader.ReadCount(parentIsShort);
            int kind = value & 1;
            switch (kind)
            {
                case 0:
                    entry.ParentTable = (int)BlockKind.Field;
                    break;
                case 1:
                    entry.ParentTable = (int)BlockKind.Param;
                    break;
                default:
                    entry.ParentTable = (int)BlockKind.Invalid;
                    break;
            }
            // The unsigned shift drops the tag bit, leaving the row index.
            entry.ParentIndex = (int)((uint)value >> 1);
            entry.NativeTypeIndex = reader.ReadCount(blobIsShort);
            Entries.Add(entry);
        }
    }

    /// <summary>
    /// Layout sets UseLongSize from SmallBlobIndexes, the same test ReadEntries uses for
    /// NativeTypeIndex, so true gives two bytes. A row is 4 to 8 bytes.
    /// </summary>
    internal override void ComputeSize()
    {
        shortParent = Options.FieldTable.FitsIn15Bits() && Options.ParamTable.FitsIn15Bits();
        ComputedSize = GetIndexSize(shortParent) +
             GetIndexSize(UseLongSize);
    }

    internal partial class SlotEntry
    {
        internal int ParentTable;
        internal int ParentIndex;
        internal int NativeTypeIndex;
    }
}
