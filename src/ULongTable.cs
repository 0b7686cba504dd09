/// <summary>
/// Holds ulong values in a list whose slot 0 is never written. WriteTable writes the count of the
/// other entries and each value from index 1, and ReadTable appends that many values in order.
/// </summary>
class ULongTable : ResourceTable
{
    internal ULongTable(RecordContext context) : base(context) {}

    internal override void WriteTable(Writer writer)
    {
        writer.Write(this.entries.Count - 1);
        for (int i = 1; i < this.entries.Count; ++i)
        {
            ULongTable.ULongEntry entry = this.entries[i] as ULongTable.ULongEntry;
            writer.Write(entry.Value);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            ULongTable.ULongEntry entry = new ULongTable.ULongEntry();
            entry.Value = input.ReadUInt64();
            this.entries.Add(entry);
        }
    }

    internal class ULongEntry
    {
        internal ulong Value;
    }
}
