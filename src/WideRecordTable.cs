using System;

internal class WideRecordTable : RecordBase
{
    internal WideRecordTable(ModuleContext context) : base(context) { }

    internal override BlockKind RecordType
    {
        get { return BlockKind.File; }
    }

    /// <summary>
    /// The name and hash index widths follow the heap-size flags, as when the table was written.
    /// </summary>
    internal override void ReadEntries(ByteReader reader)
    {
        bool smallName = Options.HeaderInfo.SmallStringIndexes();
        bool smallHash = Options.HeaderInfo.SmallBlobIndexes();

        for (int position = 0; position < Count; position++)
        {
            WideRecordTable.Record record = new WideRecordTable.Record();
            record.Flags = reader.ReadUInt32();
            record.NameIndex = reader.ReadCount(smallName);
            record.HashValueIndex = reader.ReadCount(smallHash);

            Entries.Add(record);
        }
    }

    /// <summary>
    /// For example, 4 + 2 + 2 = 8 bytes when both index sizes are 2.
    /// </summary>
    internal override void ComputeSize()
    {
        // 4-byte Flags plus the two index sizes
        ComputedSize = 4 + GetIndexSize(UseLongOffset) + GetIndexSize(UseLongSize);
    }

    internal class Record
    {
        internal uint Flags;
        internal int NameIndex;
        internal int HashValueIndex;
    }
}
