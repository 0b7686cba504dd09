/// <summary>
/// Block of single-index entries; the index width depends on whether the target table fits in 13
/// bits.
/// </summary>
class EntryListBlock : RecordBase
{
    internal EntryListBlock(ModuleContext context)
        : base(context)
    {
    }
    internal override BlockKind RecordType
    {
        get
        {
            return (BlockKind)27;
        }
    }
    internal override void ReadEntries(ByteReader reader)
    {
        // The width is checked once before the loop, so every entry in this block is read at the
        // same width.
        bool smallBlob = Options.HeaderInfo.SmallBlobIndexes();
        for (int i = 0; i < Count; i++)
        {
            EntryListBlock.EntryItem item = new EntryListBlock.EntryItem();
            item.SignatureIndex = reader.ReadCount(smallBlob);
            Entries.Add(item);
        }
    }
    internal override void ComputeSize()
    {
        ComputedSize = GetIndexSize(UseLongSize);
    }
    internal class EntryItem
    {
        internal int SignatureIndex;
    }
}
