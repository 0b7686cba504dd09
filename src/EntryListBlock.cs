/// <summary>
/// TypeSpec rows, each holding one blob heap index; its width (2 or 4 bytes) follows the blob
/// heap-size flag.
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
            return BlockKind.TypeSpec;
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
