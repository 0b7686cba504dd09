/// <summary>
/// Section 7 of the records: one row per pointer type, holding the type pointed to.
/// </summary>
internal class PropertyRecordTable : ResourceTable
{
    internal PropertyRecordTable(RecordContext context) : base(context)
    {
    }

    /// <summary>
    /// Entry 0 is not written: the count is entries.Count - 1 and the loop starts at 1, so 4
    /// entries write a count of 3 and then rows 1 to 3, each a Token byte followed by an int Value.
    /// </summary>
    internal override void WriteTable(Writer writer)
    {
        writer.Write(entries.Count - 1);
        for (int i = 1; i < entries.Count; i++)
        {
            PropertyRecordTable.PropertyEntry entry = entries[i] as PropertyRecordTable.PropertyEntry;
            writer.Write((byte)entry.Token);
            writer.Write(entry.Value);
        }
    }

    /// <summary>
    /// Reads count rows of a Token byte and an int Value and appends them to entries in file order.
    /// </summary>
    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            PropertyRecordTable.PropertyEntry entry = new PropertyRecordTable.PropertyEntry();
            entry.Token = (Token)input.ReadByte();
            entry.Value = input.ReadInt32();
            entries.Add(entry);
        }
    }

    internal class PropertyEntry
    {
        internal Token Token;
        internal int Value;
    }
}
