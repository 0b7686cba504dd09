/// <summary>
/// Section 6 of the records: one row per by-reference type, holding the type it refers to.
/// </summary>
internal class EventRecordTable : ResourceTable
{
    internal EventRecordTable(RecordContext context) : base(context)
    {
    }

    internal override void WriteTable(Writer writer)
    {
        writer.Write(entries.Count - 1);
        for (int i = 1; i < entries.Count; i++)
        {
            EventRecordTable.EventEntry entry = entries[i] as EventRecordTable.EventEntry;
            writer.Write((byte)entry.Token);
            writer.Write(entry.Value);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            EventRecordTable.EventEntry entry = new EventRecordTable.EventEntry();
            entry.Token = (Token)input.ReadByte();
            entry.Value = input.ReadInt32();
            entries.Add(entry);
        }
    }

    internal class EventEntry
    {
        internal Token Token;
        internal int Value;
    }
}
