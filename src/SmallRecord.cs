partial class SmallRecord : RecordBase
{
    private bool shortIndex;

    internal SmallRecord(ModuleContext options) : base(options) {}

    internal override BlockKind RecordType  { get  { return BlockKind.aep; } }

    internal override void ReadEntries(ByteReader reader)
    {
        bool indexIsShort = Options.FieldTable.FitsIn15Bits() && Options.ParamTable.FitsIn15Bits();
        bool sizeIsShort = Options.HeaderInfo._5();
        for (int i = 0; i < Count; ++i)
        {
            SmallRecord.SlotEntry entry = new SmallRecord.SlotEntry();
            // Bit 0 selects entry size 4 or 8, and the rest is the index. For example, 4 gives
            // kind 0, size 4 and index 2.
            int value = reader.ReadCount(indexIsShort);
            int kind = value & 1;
            switch (kind)
            {
                case 0:
                    entry.EntrySize = 4;
                    break;
                case 1:
                    entry.EntrySize = 8;
                    break;
                default:
                    entry.EntrySize = 255;
                    break;
            }
            entry.Index = (int)((uint)value >> 1);
            entry.Size = reader.ReadCount(sizeIsShort);
            Entries.Add(entry);
        }
    }

    internal override void ComputeSize()
    {
        shortIndex = Options.FieldTable.FitsIn15Bits() && Options.ParamTable.FitsIn15Bits();
        // Two fields of 2 or 4 bytes each, so a row is 4 to 8 bytes.
        ComputedSize = GetIndexSize(shortIndex) +
             GetIndexSize(UseLongSize);
    }

    internal partial class SlotEntry
    {
        internal int EntrySize;
        internal int Index;
        internal int Size;
    }
}
