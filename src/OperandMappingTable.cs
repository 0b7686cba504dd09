/// <summary>
/// Each row packs a kind tag with an index: the parent uses 5 tag bits, the type 3.
/// </summary>
internal class OperandMappingTable : RecordBase
{
    /// <summary>
    /// Set by ComputeSize for the column widths; ReadEntries repeats the same tests locally.
    /// </summary>
    private bool shortParent;
    private bool shortType;

    internal OperandMappingTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType => BlockKind.CustomAttribute;

    internal override void ReadEntries(ByteReader reader)
    {
        // The parent column is narrow only when every listed table fits in 11 bits, leaving 5
        // bits of the narrow field for the tag.
        bool parentNarrow = Options.MethodTable.FitsIn11Bits() && Options.FieldTable.FitsIn11Bits() && Options.TypeRefTable.FitsIn11Bits() && Options.TypeDefTable.FitsIn11Bits() && Options.ParamTable.FitsIn11Bits() && Options.InterfaceImplReader.FitsIn11Bits() && Options.MemberRefTable.FitsIn11Bits() && Options.Modules.FitsIn11Bits() && Options.DeclSecurityReader.FitsIn11Bits() && Options.PropertyTable.FitsIn11Bits() && Options.Events.FitsIn11Bits() && Options.StandAloneSigReader.FitsIn11Bits() && Options.ModuleRefTable.FitsIn11Bits() && Options.TypeSpecTable.FitsIn11Bits() && Options.AssemblyTable.FitsIn11Bits() && Options.AssemblyRefTable.FitsIn11Bits() && Options.FileReader.FitsIn11Bits() && Options.ExportedTypeReader.FitsIn11Bits() && Options.ManifestResourceReader.FitsIn11Bits();
        // The type column uses 3 tag bits, so its tables must fit in 13 bits.
        bool typeNarrow = Options.MethodTable.FitsIn13Bits() && Options.MemberRefTable.FitsIn13Bits();
        // The value column is a blob heap index, so its width follows the heap size flag.
        bool valueNarrow = Options.HeaderInfo.SmallBlobIndexes();
        // Each row holds three columns in a fixed order: parent, type, then value.
        for (int i = 0; i < Count; i++)
        {
            OperandMappingTable.OperandMapping mapping = new OperandMappingTable.OperandMapping();
            // The low 5 bits of the parent value select the table and the rest give the row. For
            // example, 0x45 gives tag 5 (InterfaceImpl) and row 2.
            int value = reader.ReadCount(parentNarrow);
            switch (value & 31)
            {
                case 0:
                    mapping.parentTable = (int)BlockKind.MethodDef;
                    break;
                case 1:
                    mapping.parentTable = (int)BlockKind.Field;
                    break;
                case 2:
                    mapping.parentTable = (int)BlockKind.TypeRef;
                    break;
                case 3:
                    mapping.parentTable = (int)BlockKind.TypeDef;
                    break;
                case 4:
                    mapping.parentTable = (int)BlockKind.Param;
                    break;
                case 5:
                    mapping.parentTable = (int)BlockKind.InterfaceImpl;
                    break;
                case 6:
                    mapping.parentTable = (int)BlockKind.MemberRef;
                    break;
                case 7:
                    mapping.parentTable = (int)BlockKind.Module;
                    break;
                case 8:
                    mapping.parentTable = (int)BlockKind.DeclSecurity;
                    break;
                case 9:
                    mapping.parentTable = (int)BlockKind.Property;
                    break;
                case 10:
                    mapping.parentTable = (int)BlockKind.Event;
                    break;
                // Tag 11 has no case here, so it maps to Invalid, as do tags 19 to 31.
                case 12:
                    mapping.parentTable = (int)BlockKind.ModuleRef;
                    break;
                case 13:
                    mapping.parentTable = (int)BlockKind.TypeSpec;
                    break;
                case 14:
                    mapping.parentTable = (int)BlockKind.Assembly;
                    break;
                case 15:
                    mapping.parentTable = (int)BlockKind.AssemblyRef;
                    break;
                case 16:
                    mapping.parentTable = (int)BlockKind.File;
                    break;
                case 17:
                    mapping.parentTable = (int)BlockKind.ExportedType;
                    break;
                case 18:
                    mapping.parentTable = (int)BlockKind.ManifestResource;
                    break;
                default:
                    // An unknown tag still has its row split out, and the row is kept.
                    mapping.parentTable = (int)BlockKind.Invalid;
                    break;
            }
            // The shift is done on the value as unsigned, so the row number does not take a sign
            // bit from a wide value.
            mapping.parentIndex = (int)((uint)value >> 5);
            value = reader.ReadCount(typeNarrow);
            // Only tags 2 and 3 of the type column name a table; tags 0, 1 and 4 to 7 become
            // Invalid. For example, 0x1B gives tag 3 (MemberRef) and row 3.
            switch (value & 7)
            {
                case 2:
                    mapping.typeTable = (int)BlockKind.MethodDef;
                    break;
                case 3:
                    mapping.typeTable = (int)BlockKind.MemberRef;
                    break;
                default:
                    mapping.typeTable = (int)BlockKind.Invalid;
                    break;
            }
            mapping.typeIndex = (int)((uint)value >> 3);
            // The value index carries no tag bits and is stored as read.
            mapping.valueIndex = reader.ReadCount(valueNarrow);
            Entries.Add(mapping);
        }
    }

    internal override void ComputeSize()
    {
        // These tests must list the same tables as the ones in ReadEntries; otherwise the computed
        // row size and the widths actually read would disagree.
        this.shortParent = Options.MethodTable.FitsIn11Bits() && Options.FieldTable.FitsIn11Bits() && Options.TypeRefTable.FitsIn11Bits() && Options.TypeDefTable.FitsIn11Bits() && Options.ParamTable.FitsIn11Bits() && Options.InterfaceImplReader.FitsIn11Bits() && Options.MemberRefTable.FitsIn11Bits() && Options.Modules.FitsIn11Bits() && Options.DeclSecurityReader.FitsIn11Bits() && Options.PropertyTable.FitsIn11Bits() && Options.Events.FitsIn11Bits() && Options.StandAloneSigReader.FitsIn11Bits() && Options.ModuleRefTable.FitsIn11Bits() && Options.TypeSpecTable.FitsIn11Bits() && Options.AssemblyTable.FitsIn11Bits() && Options.AssemblyRefTable.FitsIn11Bits() && Options.FileReader.FitsIn11Bits() && Options.ExportedTypeReader.FitsIn11Bits() && Options.ManifestResourceReader.FitsIn11Bits();
        this.shortType = Options.MethodTable.FitsIn13Bits() && Options.MemberRefTable.FitsIn13Bits();
        // The row size is the sum of the three column widths.
        ComputedSize = this.GetIndexSize(this.shortParent) + this.GetIndexSize(this.shortType) + this.GetIndexSize(UseLongSize);
    }

    /// <summary>
    /// One row, with each coded index split into a BlockKind value stored as an int and a row
    /// number; a table is Invalid when its tag is unknown.
    /// </summary>
    internal class OperandMapping
    {
        internal int parentIndex;
        internal int typeIndex;
        internal int valueIndex;
        internal int parentTable;
        internal int typeTable;

        public OperandMapping()
        {
        }
    }
}
