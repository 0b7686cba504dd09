using System;

internal class WideRecordTable : RecordBase
{
    internal WideRecordTable(ModuleContext context) : base(context) { }

    internal override BlockKind RecordType
    {
        get { return BlockKind.WideRecords; }
    }

    /// <summary>
    /// Index and Tag widths depend on header flags, so both must match how the table was written.
    /// </summary>
    internal override void ReadEntries(ByteReader _r)
    {
        bool longIndex = Options.HeaderInfo._3();
        bool longTag = Options.HeaderInfo._5();

        for (int position = 0; position < Count; position++)
        {
            WideRecordTable.Record record = new WideRecordTable.Record();
            record.Key = _r.ReadUInt32();
            record.Index = _r.ReadCount(longIndex);
            record.Tag = _r.ReadCount(longTag);

            Entries.Add(record);
        }
    }

    /// <summary>
    /// For example, 4 + 2 + 2 = 8 bytes when both index sizes are 2.
    /// </summary>
    internal override void ComputeSize()
    {
        // 4 unsigned payload size + 2 * sizes
        ComputedSize = 4 + GetIndexSize(UseLongOffset) + GetIndexSize(UseLongSize);
    }

    internal class Record
    {
        internal uint Key;
        internal int Index;
        internal int Tag;
    }
}
