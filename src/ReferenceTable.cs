partial class ReferenceTable : ResourceTable
{
    internal ReferenceTable(RecordContext context) : base(context) {}

    internal override void WriteTable(Writer writer)
    {
        // The count leaves out entry 0, which is never written.
        writer.Write(this.entries.Count - 1);
        for (int i = 1; i < this.entries.Count; ++i)
        {
            ReferenceTable.Entry entry = this.entries[i] as ReferenceTable.Entry;
            // Each row is a kind byte, a value, a kind byte and a value. ReadTable reads them back
            // in this order, so the two methods must change together.
            writer.Write((byte)entry.ValueKind);
            writer.Write(entry.Value);
            writer.Write((byte)entry.ExtraKind);
            writer.Write(entry.Extra);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        // Rows are appended in file order after whatever the list already holds.
        int count = input.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            ReferenceTable.Entry entry = new ReferenceTable.Entry();
            entry.ValueKind = (Token)input.ReadByte();
            entry.Value = input.ReadInt32();
            entry.ExtraKind = (Token)input.ReadByte();
            entry.Extra = input.ReadInt32();
            this.entries.Add(entry);
        }
    }

    internal partial class Entry
    {
        internal Token ValueKind;
        internal int Value;
        internal Token ExtraKind;
        internal int Extra;
    }
}
