/// <summary>
/// Section 13 of the records: the parameter types of the member references. Each member
/// reference owns a run of rows (ModifierEntry.Size is the first, Rank the count).
/// </summary>
internal class DataRecordTable : ResourceTable
{
    internal DataRecordTable(RecordContext context) : base(context)
    {
    }

    internal override void WriteTable(Writer writer)
    {
        writer.Write(entries.Count - 1);
        for (int i = 1; i < entries.Count; i++)
        {
            DataRecordTable.DataRecord record = entries[i] as DataRecordTable.DataRecord;
            writer.Write(record.Flags);
            writer.Write((byte)record.TypeKind);
            writer.Write(record.TypeRow);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            DataRecordTable.DataRecord record = new DataRecordTable.DataRecord();
            record.Flags = input.ReadByte();
            record.TypeKind = (Token)input.ReadByte();
            record.TypeRow = input.ReadInt32();
            entries.Add(record);
        }
    }

    internal class DataRecord
    {
        // Bit 0: passed by reference.
        internal byte Flags;
        internal Token TypeKind;
        internal int TypeRow;

        internal bool IsByRef()
        {
            return (Flags & 1) != 0;
        }
    }
}
