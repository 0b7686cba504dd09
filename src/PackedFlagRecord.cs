partial class PackedFlagRecord : RecordBase
{
    private bool shortIndex;
    private bool shortLength;

    internal PackedFlagRecord(ModuleContext options) : base(options) {}

    internal override BlockKind RecordType  { get  { return BlockKind.aez; } }

    internal override void ReadEntries(ByteReader reader)
    {
        bool offsetIsShort = Options.HeaderInfo._3();
        bool indexIsShort = Options.FieldTable.FitsIn15Bits() && Options.MethodTable.FitsIn15Bits();
        bool lengthIsShort = Options.ModuleRefTable.FitsIn16Bits();
        for (int i = 0; i < Count; ++i)
        {
            PackedFlagRecord.FlagEntry entry = new PackedFlagRecord.FlagEntry();
            entry.Tag = reader.ReadUInt16();
            // Bit 0 selects the entry size, 4 for kind 0 and 6 for kind 1. The remaining bits are
            // the index. For example, 7 gives kind 1, size 6 and index 3.
            int value = reader.ReadCount(indexIsShort);
            int kind = value & 1;
            switch (kind)
            {
                case 0:
                    entry.EntrySize = 4;
                    break;
                case 1:
                    entry.EntrySize = 6;
                    break;
                default:
                    entry.EntrySize = 255;
                    break;
            }
            // The unsigned shift keeps a set top bit from spreading into the index.
            entry.Index = (int)((uint)value >> 1);
            entry.Offset = reader.ReadCount(offsetIsShort);
            entry.Length = reader.ReadCount(lengthIsShort);
            Entries.Add(entry);
        }
    }

    internal override void ComputeSize()
    {
        shortIndex = Options.FieldTable.FitsIn15Bits() && Options.MethodTable.FitsIn15Bits();
        shortLength = Options.ModuleRefTable.FitsIn16Bits();
        // A 2-byte tag plus three fields of 2 or 4 bytes each, so a row is 8 to 14 bytes.
        ComputedSize = 2 + GetIndexSize(shortIndex) +
             GetIndexSize(UseLongOffset) +
             GetIndexSize(shortLength);
    }

    internal partial class FlagEntry
    {
        internal ushort Tag;
        internal int EntrySize;
        internal int Index;
        internal int Offset;
        internal int Length;
    }
}
