internal class ExceptionClauseTable : RecordBase
{
    private bool useWideIndex;
    internal ExceptionClauseTable(ModuleContext x) : 
            base(x)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.ExceptionClause;
        }
    }

    internal override void ReadEntries(ByteReader x)
    {
        // The combined field is short only if sections 3, 7 and 31 all fit in 14 bits, because 2
        // bits go to the kind tag.
        bool y = Options.Section3Reader.FitsIn14Bits() && Options.Section7Reader.FitsIn14Bits() && Options.Section31Reader.FitsIn14Bits();
        bool @as = Options.HeaderInfo._5();
        for (int by = 0; by < base.Count; by++)
        {
            ExceptionClauseTable.ExceptionClauseEntry @do = new ExceptionClauseTable.ExceptionClauseEntry();
            @do.TryStart = x.ReadUInt16();
            int @if = x.ReadCount(y);
            int @in = @if & 3;
            int @is = @in;
            // The low 2 bits map 0 to 2, 1 to 6, 2 to 32 and 3 to 255.
            switch (@is)
            {
                case 0:
                    @do.ClauseKind = 2;
                    break;
                case 1:
                    @do.ClauseKind = 6;
                    break;
                case 2:
                    @do.ClauseKind = 32;
                    break;
                default:
                    @do.ClauseKind = 255;
                    break;
            }
            // The unsigned shift avoids sign extension. Value 9 gives tag 1, so kind 6, and flags
            // 2.
            @do.ClauseFlags = (int)((uint)@if >> 2);
            @do.HandlerOffset = x.ReadCount(@as);
            base.Entries.Add(@do);
        }
    }

    internal override void ComputeSize()
    {
        this.useWideIndex = (Options.Section3Reader.FitsIn14Bits() && Options.Section7Reader.FitsIn14Bits() && Options.Section31Reader.FitsIn14Bits());
        // 2 bytes for TryStart plus the widths of the two index fields.
        base.ComputedSize = 2 + this.GetIndexSize(this.useWideIndex) + this.GetIndexSize(base.UseLongSize);
    }
    internal class ExceptionClauseEntry
    {
        internal ushort TryStart;
        internal int ClauseKind;
        internal int ClauseFlags;
        internal int HandlerOffset;
    }
}
