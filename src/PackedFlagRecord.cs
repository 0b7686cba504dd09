partial class PackedFlagRecord : RecordBase
{
    /// <summary>
    /// Set by ComputeSize for the row size; ReadEntries works out the same widths itself from
    /// Options.
    /// </summary>
    private bool shortIndex;
    private bool shortImportScope;

    internal PackedFlagRecord(ModuleContext context) : base(context) {}

    internal override BlockKind RecordType  { get  { return BlockKind.ImplMap; } }

    internal override void ReadEntries(ByteReader reader)
    {
        bool nameIsShort = Options.HeaderInfo.SmallStringIndexes();
        // The member index spends one bit on its table tag, so it fits in two bytes only when
        // Field and MethodDef both have fewer than 32768 rows.
        bool memberIsShort = Options.FieldTable.FitsIn15Bits() && Options.MethodTable.FitsIn15Bits();
        // The import scope carries no tag, so two bytes suffice while ModuleRef has fewer than
        // 65536 rows.
        bool importScopeIsShort = Options.ModuleRefTable.FitsIn16Bits();
        for (int i = 0; i < Count; ++i)
        {
            PackedFlagRecord.FlagEntry entry = new PackedFlagRecord.FlagEntry();
            entry.MappingFlags = reader.ReadUInt16();
            // Bit 0 selects the table, 4 (Field) for tag 0 and 6 (MethodDef) for tag 1. The remaining
            // bits are the index. For example, 7 gives tag 1, table 6 and index 3.
            int value = reader.ReadCount(memberIsShort);
            int kind = value & 1;
            switch (kind)
            {
                case 0:
                    entry.MemberForwardedTable = (int)BlockKind.Field;
                    break;
                case 1:
                    entry.MemberForwardedTable = (int)BlockKind.MethodDef;
                    break;
                default:
                    entry.MemberForwardedTable = (int)BlockKind.Invalid;
                    break;
            }
            // The unsigned shift drops the tag bit without sign extension, leaving the row index.
            entry.MemberForwardedIndex = (int)((uint)value >> 1);
            entry.ImportNameIndex = reader.ReadCount(nameIsShort);
            entry.ImportScope = reader.ReadCount(importScopeIsShort);
            Entries.Add(entry);
        }
    }

    /// <summary>
    /// Layout calls this after setting UseLongOffset from SmallStringIndexes, the same test
    /// ReadEntries uses for the name index, so the size matches what is read; true means two bytes.
    /// </summary>
    internal override void ComputeSize()
    {
        shortIndex = Options.FieldTable.FitsIn15Bits() && Options.MethodTable.FitsIn15Bits();
        shortImportScope = Options.ModuleRefTable.FitsIn16Bits();
        // 2-byte MappingFlags plus three fields of 2 or 4 bytes each, so a row is 8 to 14 bytes.
        ComputedSize = 2 + GetIndexSize(shortIndex) +
             GetIndexSize(UseLongOffset) +
             GetIndexSize(shortImportScope);
    }

    internal partial class FlagEntry
    {
        internal ushort MappingFlags;
        internal int MemberForwardedTable;
        internal int MemberForwardedIndex;
        internal int ImportNameIndex;
        internal int ImportScope;
    }
}
