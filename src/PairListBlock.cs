/// <summary>
/// Reads table rows of two indexes, Parent and PropertyList, and sizes a row from the same tests.
/// Parent is read short or long depending on whether the TypeDef table fits in 16 bits, and
/// PropertyList on whether the Property table does. ComputeSize adds the width of each column.
/// </summary>
class PairListBlock : RecordBase
{
    /// <summary>
    /// Set by ComputeSize from the same tests that ReadEntries repeats for itself.
    /// </summary>
    private bool parentFits;
    private bool propertyListFits;
    internal PairListBlock(ModuleContext context)
        : base(context)
    {
    }
    internal override BlockKind RecordType
    {
        get
        {
            return (BlockKind)21;
        }
    }
    /// <summary>
    /// Widths are chosen per column, so Parent may be short while PropertyList is long.
    /// </summary>
    internal override void ReadEntries(ByteReader reader)
    {
        bool smallParent = Options.TypeDefTable.FitsIn16Bits();
        bool smallPropertyList = Options.PropertyTable.FitsIn16Bits();
        for (int i = 0; i < Count; i++)
        {
            PairListBlock.PairItem item = new PairListBlock.PairItem();
            item.Parent = reader.ReadCount(smallParent);
            item.PropertyList = reader.ReadCount(smallPropertyList);
            Entries.Add(item);
        }
    }
    /// <summary>
    /// Must be consistent with ReadEntries: each column's width here is the width ReadEntries reads
    /// it with.
    /// </summary>
    internal override void ComputeSize()
    {
        parentFits = Options.TypeDefTable.FitsIn16Bits();
        propertyListFits = Options.PropertyTable.FitsIn16Bits();
        ComputedSize = GetIndexSize(parentFits) + GetIndexSize(propertyListFits);
    }
    internal class PairItem
    {
        internal int Parent;
        internal int PropertyList;
    }
}
