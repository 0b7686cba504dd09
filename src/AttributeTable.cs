partial class AttributeTable : ResourceTable
{
    internal AttributeTable(RecordContext context) : base(context) {}

    internal override void WriteTable(Writer writer)
    {
        // The written count leaves out entry 0, which is never written: a list of 5 entries writes
        // 4, then rows 1 to 4.
        writer.Write(this.entries.Count - 1);
        for (int i = 1; i < this.entries.Count; ++i)
        {
            AttributeTable.AttributeEntry entry = this.entries[i] as AttributeTable.AttributeEntry;
            writer.Write(entry.NameIndex);
            // Kind is narrowed to one byte, and ReadTable casts that byte back to Token; the field
            // order and widths here must stay in step with ReadTable.
            writer.Write((byte)entry.Kind);
            writer.Write(entry.TypeRow);
            writer.Write(entry.Modifiers);
            writer.Write(entry.IsExported);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        // Rows are appended in file order after whatever the list already holds, so written row k
        // comes back at index k only when exactly one entry is already in the list.
        int count = input.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            AttributeTable.AttributeEntry entry = new AttributeTable.AttributeEntry();
            entry.NameIndex = input.ReadInt32();
            entry.Kind = (Token)input.ReadByte();
            entry.TypeRow = input.ReadInt32();
            entry.Modifiers = input.ReadByte();
            entry.IsExported = input.ReadBoolean();
            this.entries.Add(entry);
        }
    }

    internal partial class AttributeEntry
    {
        internal int NameIndex;
        // The local's type: Kind, TypeRow and Modifiers.
        internal Token Kind;
        internal int TypeRow;
        internal byte Modifiers;
        internal bool IsExported;
    }
}
