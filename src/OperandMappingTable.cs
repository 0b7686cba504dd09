/// <summary>
/// Each row packs a kind tag with an index: primary uses 5 tag bits, secondary uses 3.
/// </summary>
internal class OperandMappingTable : RecordBase
{
    private bool shortPrimary;
    private bool shortSecondary;

    internal OperandMappingTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType => BlockKind.Operands;

    internal override void ReadEntries(ByteReader reader)
    {
        // The primary column is narrow only when every listed table fits in 11 bits, leaving 5
        // bits of the narrow field for the tag.
        bool primaryNarrow = Options.MethodTable.FitsIn11Bits() && Options.FieldTable.FitsIn11Bits() && Options.TypeRefTable.FitsIn11Bits() && Options.TypeDefTable.FitsIn11Bits() && Options.ParamTable.FitsIn11Bits() && Options.Section10Reader.FitsIn11Bits() && Options.MemberRefTable.FitsIn11Bits() && Options.Modules.FitsIn11Bits() && Options.Section15Reader.FitsIn11Bits() && Options.ListTable.FitsIn11Bits() && Options.Events.FitsIn11Bits() && Options.Section18Reader.FitsIn11Bits() && Options.ModuleRefTable.FitsIn11Bits() && Options.TypeSpecTable.FitsIn11Bits() && Options.AssemblyTable.FitsIn11Bits() && Options.AssemblyRefTable.FitsIn11Bits() && Options.Section37Reader.FitsIn11Bits() && Options.Section38Reader.FitsIn11Bits() && Options.Section39Reader.FitsIn11Bits();
        // Secondary uses 3 tag bits, so its tables must fit in 13 bits.
        bool secondaryNarrow = Options.MethodTable.FitsIn13Bits() && Options.MemberRefTable.FitsIn13Bits();
        bool tertiaryNarrow = Options.HeaderInfo._5();
        for (int i = 0; i < Count; i++)
        {
            OperandMappingTable.OperandMapping mapping = new OperandMappingTable.OperandMapping();
            int value = reader.ReadCount(primaryNarrow);
            // Tag values 11 and 19 to 31 have no mapping and give 255.
            switch (value & 31)
            {
                case 0:
                    mapping.primaryKind = 6;
                    break;
                case 1:
                    mapping.primaryKind = 4;
                    break;
                case 2:
                    mapping.primaryKind = 1;
                    break;
                case 3:
                    mapping.primaryKind = 2;
                    break;
                case 4:
                    mapping.primaryKind = 8;
                    break;
                case 5:
                    mapping.primaryKind = 9;
                    break;
                case 6:
                    mapping.primaryKind = 10;
                    break;
                case 7:
                    mapping.primaryKind = 0;
                    break;
                case 8:
                    mapping.primaryKind = 14;
                    break;
                case 9:
                    mapping.primaryKind = 23;
                    break;
                case 10:
                    mapping.primaryKind = 20;
                    break;
                case 12:
                    mapping.primaryKind = 26;
                    break;
                case 13:
                    mapping.primaryKind = 27;
                    break;
                case 14:
                    mapping.primaryKind = 32;
                    break;
                case 15:
                    mapping.primaryKind = 35;
                    break;
                case 16:
                    mapping.primaryKind = 38;
                    break;
                case 17:
                    mapping.primaryKind = 39;
                    break;
                case 18:
                    mapping.primaryKind = 40;
                    break;
                default:
                    mapping.primaryKind = 255;
                    break;
            }
            // Unsigned shift keeps the index non-negative; value 0x43 gives tag 3 and index 2.
            mapping.primaryIndex = (int)((uint)value >> 5);
            value = reader.ReadCount(secondaryNarrow);
            switch (value & 7)
            {
                case 2:
                    mapping.secondaryKind = 6;
                    break;
                case 3:
                    mapping.secondaryKind = 10;
                    break;
                default:
                    mapping.secondaryKind = 255;
                    break;
            }
            mapping.secondaryIndex = (int)((uint)value >> 3);
            mapping.tertiaryIndex = reader.ReadCount(tertiaryNarrow);
            Entries.Add(mapping);
        }
    }

    internal override void ComputeSize()
    {
        // Must stay identical to the checks in ReadEntries, otherwise the computed row size and
        // the bytes read differ.
        this.shortPrimary = Options.MethodTable.FitsIn11Bits() && Options.FieldTable.FitsIn11Bits() && Options.TypeRefTable.FitsIn11Bits() && Options.TypeDefTable.FitsIn11Bits() && Options.ParamTable.FitsIn11Bits() && Options.Section10Reader.FitsIn11Bits() && Options.MemberRefTable.FitsIn11Bits() && Options.Modules.FitsIn11Bits() && Options.Section15Reader.FitsIn11Bits() && Options.ListTable.FitsIn11Bits() && Options.Events.FitsIn11Bits() && Options.Section18Reader.FitsIn11Bits() && Options.ModuleRefTable.FitsIn11Bits() && Options.TypeSpecTable.FitsIn11Bits() && Options.AssemblyTable.FitsIn11Bits() && Options.AssemblyRefTable.FitsIn11Bits() && Options.Section37Reader.FitsIn11Bits() && Options.Section38Reader.FitsIn11Bits() && Options.Section39Reader.FitsIn11Bits();
        this.shortSecondary = Options.MethodTable.FitsIn13Bits() && Options.MemberRefTable.FitsIn13Bits();
        ComputedSize = this.GetIndexSize(this.shortPrimary) + this.GetIndexSize(this.shortSecondary) + this.GetIndexSize(UseLongSize);
    }

    internal class OperandMapping
    {
        internal int primaryIndex;
        internal int secondaryIndex;
        internal int tertiaryIndex;
        internal int primaryKind;
        internal int secondaryKind;

        public OperandMapping()
        {
        }
    }
}
