/// <summary>
/// Reads the AssemblyRefProcessor table's records from the reader's current position into Entries,
/// and reports a fixed record size through the RecordBase overrides.
/// </summary>
internal class ShortRecordTable : RecordBase
{
    internal ShortRecordTable(ModuleContext context) : base(context) { }

    internal override BlockKind RecordType
    {
        get { return BlockKind.AssemblyRefProcessor; }
    }

    /// <summary>
    /// Each record is a 4-byte Processor and a signed 16-bit AssemblyRef: 6 bytes, as ComputeSize.
    /// </summary>
    internal override void ReadEntries(ByteReader reader)
    {
        // Reads exactly Count records back to back; when Count is zero nothing is read and Entries
        // is left unchanged.
        for (int position = 0; position < Count; position++)
        {
            ShortRecordTable.ShortRecord record = new ShortRecordTable.ShortRecord();

            // The reads follow the record's field order, so swapping them would misread every
            // record that follows.
            record.Processor = reader.ReadUInt32();

            record.AssemblyRef = reader.ReadInt16();

            Entries.Add(record);
        }
    }

    internal override void ComputeSize()
    {
        ComputedSize =
            // Processor
        4 +

                // AssemblyRef
            2;
    }

    internal class ShortRecord
    {
        internal uint Processor;
        internal short AssemblyRef;
    }
}
