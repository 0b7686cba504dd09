internal class ListEntryTable : RecordBase
{
    internal ListEntryTable(ModuleContext x) : 
            base(x)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.ListEntry;
        }
    }

    /// <summary>
    /// Each row holds one index value. The flag from HeaderInfo selects how it is read.
    /// </summary>
    internal override void ReadEntries(ByteReader x)
    {
        bool y = Options.HeaderInfo._5();
        for (int @as = 0; @as < base.Count; @as++)
        {
            ListEntryTable.ListEntryItem by = new ListEntryTable.ListEntryItem();
            by.Value = x.ReadCount(y);
            base.Entries.Add(by);
        }
    }

    /// <summary>
    /// A row is exactly one index wide.
    /// </summary>
    internal override void ComputeSize()
    {
        base.ComputedSize = this.GetIndexSize(base.UseLongSize);
    }
    internal class ListEntryItem
    {
        internal int Value;
    }
}
