/// <summary>
/// Reads Count rows of two indexes, NestedClass then EnclosingClass, appending one Span per row.
/// Both indexes are read with ReadCount, whose small flag is set when Options.TypeDefTable fits in
/// 16 bits. ComputeSize applies the same check and stores twice GetIndexSize of that flag as the
/// row size.
/// </summary>
internal class PairListReader : RecordBase
{
    private bool smallIndex;

    internal PairListReader(ModuleContext context)
        : base(context)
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
        bool small = Options.TypeDefTable.FitsIn16Bits();

        for (int i = 0; i < Count; i++)
        {
            PairListReader.Span item = new PairListReader.Span();
            item.NestedClass = reader.ReadCount(small);
            item.EnclosingClass = reader.ReadCount(small);

            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        this.smallIndex = Options.TypeDefTable.FitsIn16Bits();
        ComputedSize = this.GetIndexSize(this.smallIndex) * 2;
    }

    internal class Span
    {
        internal int NestedClass;
        internal int EnclosingClass;
    }
}
