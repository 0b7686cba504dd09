/// <summary>
/// Reads the InterfaceImpl table rows: the implementing type and the interface, a TypeDefOrRef
/// coded index (tag 0 TypeDef, 1 TypeRef, 2 TypeSpec).
/// </summary>
internal class InterfaceImplTable : RecordBase
{
    internal InterfaceImplTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType
    {
        get { return BlockKind.InterfaceImpl; }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        // Class is a plain TypeDef row index, read in the narrow form when the TypeDef table fits
        // 16 bits.
        bool smallClass = Options.TypeDefTable.FitsIn16Bits();
        // The interface coded index spends 2 bits on its tag. It is narrow only if all three
        // tables it can point to fit in 14 bits.
        bool smallInterface = Options.TypeDefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits() && Options.TypeSpecTable.FitsIn14Bits();
        for (int i = 0; i < Count; i++)
        {
            InterfaceImplTable.InterfaceRow row = new InterfaceImplTable.InterfaceRow();
            row.Class = reader.ReadCount(smallClass);
            int value = reader.ReadCount(smallInterface);
            // The low two bits pick the table and the rest is the row. For example, 0x15 gives tag
            // 1 (TypeRef) and row 5.
            switch (value & 3)
            {
                case 0:
                    row.InterfaceTable = (int)BlockKind.TypeDef;
                    break;
                case 1:
                    row.InterfaceTable = (int)BlockKind.TypeRef;
                    break;
                case 2:
                    row.InterfaceTable = (int)BlockKind.TypeSpec;
                    break;
                default:
                    // Tag 3 has no table here and is marked Invalid. The row is still stored.
                    row.InterfaceTable = (int)BlockKind.Invalid;
                    break;
            }
            // The value is cast to uint first, so a wide index with its top bit set shifts in
            // zeros rather than sign bits.
            row.Interface = (int)((uint)value >> 2);
            Entries.Add(row);
        }
    }

    internal override void ComputeSize()
    {
        bool smallInterface = Options.TypeDefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits() && Options.TypeSpecTable.FitsIn14Bits();
        // The row width must use the same size checks as ReadEntries, or reading would fall out of
        // step with the row layout.
        ComputedSize = GetIndexSize(Options.TypeDefTable.FitsIn16Bits()) + GetIndexSize(smallInterface);
    }

    internal class InterfaceRow
    {
        internal int Class;
        internal int InterfaceTable;
        internal int Interface;
    }
}
