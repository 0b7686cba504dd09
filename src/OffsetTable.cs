/// <summary>
/// Reads rows of the Param metadata table, each made of a 16-bit flags field, a signed 16-bit
/// sequence and a string heap index. ReadEntries keeps every column as a ParamMetadataRow.
/// LoadFlags reads the same rows again from Offset and fills flag records and the Weights table
/// from them.
/// </summary>
internal class OffsetTable : RecordBase
{
    internal OffsetTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType => BlockKind.Param;

    internal override void ReadEntries(ByteReader reader)
    {
        // The name is a string heap index, as ComputeSize counts it.
        bool smallName = Options.HeaderInfo.SmallStringIndexes();
        for (int i = 0; i < Count; i++)
        {
            OffsetTable.ParamMetadataRow item = new OffsetTable.ParamMetadataRow();
            item.flags = reader.ReadUInt16();
            item.sequence = reader.ReadInt16();
            item.nameIndex = reader.ReadCount(smallName);
            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        // A row is 4 bytes for the two 16-bit fields plus the width of the index.
        ComputedSize = 4 + this.GetIndexSize(UseLongOffset);
    }

    internal void LoadFlags(FlagRecordCollection records, ByteReader reader, LookupTables tables)
    {
        // Reading starts at the table's own offset because the rows are read in sequence.
        reader.SetPosition(Offset);
        // Weights gets one extra slot: slot 0 stays 0, and row i is stored at i + 1, giving row
        // numbers that start at 1.
        tables.Weights = new ushort[Count + 1];
        for (int index = 0; index < Count; index++)
        {
            FlagRecordCollection.FlagRecord record = new FlagRecordCollection.FlagRecord();
            tables.Weights[index + 1] = reader.ReadUInt16();
            // Skips the signed 16-bit field that ReadEntries keeps as sequence.
            reader.ReadInt16();
            record.Offset = reader.ReadCount(UseLongOffset);
            records.entries.Add(record);
        }
    }

    internal class ParamMetadataRow
    {
        internal ushort flags;
        internal short sequence;
        internal int nameIndex;

        public ParamMetadataRow()
        {
        }
    }
}
