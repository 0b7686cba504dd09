/// <summary>
/// Holds double values in a list whose slot 0 is never written. WriteTable writes the count of the
/// other entries and then each value from index 1, and ReadTable reads that count and appends that
/// many values in order.
/// </summary>
class DoubleTable : ResourceTable
{
    internal DoubleTable(RecordContext context) : base(context) {}

    internal override void WriteTable(Writer writer)
    {
        writer.Write(this.entries.Count - 1);
        for (int i = 1; i < this.entries.Count; ++i)
        {
            DoubleTable.DoubleEntry entry = this.entries[i] as DoubleTable.DoubleEntry;
            writer.Write(entry.Value);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            DoubleTable.DoubleEntry entry = new DoubleTable.DoubleEntry();
            entry.Value = input.ReadDouble();
            this.entries.Add(entry);
        }
    }

    internal class DoubleEntry
    {
        internal double Value;
    }
}
