/// <summary>
/// Section 18 of the records: one row per pinned type, holding the type that is pinned.
/// </summary>
internal class IndexRecordTable : ResourceTable
{
    internal IndexRecordTable(RecordContext context) : base(context)
    {
    }

    internal override void WriteTable(Writer writer)
    {
        writer.Write(entries.Count - 1);
        for (int i = 1; i < entries.Count; i++)
        {
            IndexRecordTable.IndexEntry entry = entries[i] as IndexRecordTable.IndexEntry;
            writer.Write((byte)entry.Token);
            writer.Write(entry.Value);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            IndexRecordTable.IndexEntry entry = new IndexRecordTable.IndexEntry();
            entry.Token = (Token)input.ReadByte();
            entry.Value = input.ReadInt32();
            entries.Add(entry);
        }
    }

    internal class IndexEntry
    {
        internal Token Token;
        internal int Value;
    }
}
