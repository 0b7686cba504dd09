/// <summary>
/// Reads the StandAloneSig metadata table, whose rows each hold one blob index. ReadEntries reads
/// Count indexes, each in the small or large form chosen by the header's blob-index flag.
/// ComputeSize sets the row width to the width of that single index, using base.UseLongSize.
/// </summary>
internal class ListEntryTable : RecordBase
{
    internal ListEntryTable(ModuleContext context) : 
            base(context)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.StandAloneSig;
        }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        bool smallBlob = Options.HeaderInfo.SmallBlobIndexes();
        for (int i = 0; i < base.Count; i++)
        {
            ListEntryTable.ListEntryItem row = new ListEntryTable.ListEntryItem();
            // One column per row, so nothing else is read before the next row.
            row.SignatureIndex = reader.ReadCount(smallBlob);
            base.Entries.Add(row);
        }
    }

    internal override void ComputeSize()
    {
        base.ComputedSize = this.GetIndexSize(base.UseLongSize);
    }
    internal class ListEntryItem
    {
        internal int SignatureIndex;
    }
}
