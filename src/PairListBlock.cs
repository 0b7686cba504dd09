/// <summary>
/// Block of entries holding two indices; each index is 2 or 4 bytes depending on its own table's
/// size.
/// </summary>
class PairListBlock : RecordBase
{
    private bool firstFits;
    private bool secondFits;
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
    /// Widths are chosen per column, so First may be short while Second is long.
    /// </summary>
    internal override void ReadEntries(ByteReader reader)
    {
        bool first = Options.TypeDefTable.FitsIn16Bits();
        bool second = Options.ListTable.FitsIn16Bits();
        for (int i = 0; i < Count; i++)
        {
            PairListBlock.PairItem item = new PairListBlock.PairItem();
            item.First = reader.ReadCount(first);
            item.Second = reader.ReadCount(second);
            Entries.Add(item);
        }
    }
    internal override void ComputeSize()
    {
        firstFits = Options.TypeDefTable.FitsIn16Bits();
        secondFits = Options.ListTable.FitsIn16Bits();
        ComputedSize = GetIndexSize(firstFits) + GetIndexSize(secondFits);
    }
    internal class PairItem
    {
        internal int First;
        internal int Second;
    }
}
