/// <summary>
/// Reads the NestedClass table. Each row is a pair of indexes into the same table.
/// </summary>
internal class PairListReader : RecordBase
{
    private bool smallIndex;

    internal PairListReader(ModuleContext data)
        : base(data)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.NestedClass;
        }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        // One flag covers both columns because both point at the same table.
        bool flag = Options.TypeDefTable.FitsIn16Bits();

        for (int i = 0; i < Count; i++)
        {
            PairListReader.Span item = new PairListReader.Span();
            item.NestedClass = reader.ReadCount(flag);
            item.EnclosingClass = reader.ReadCount(flag);

            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        this.smallIndex = Options.TypeDefTable.FitsIn16Bits();
        // Two index columns, each 2 or 4 bytes wide, so a row is 4 or 8 bytes.
        ComputedSize = this.GetIndexSize(this.smallIndex) * 2;
    }

    internal class Span
    {
        internal int NestedClass;
        internal int EnclosingClass;
    }
}
