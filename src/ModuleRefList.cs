/// <summary>
/// Reads the ModuleRef table rows: one name each.
/// </summary>
internal class ModuleRefList : RecordBase
{
    internal ModuleRefList(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType
    {
        get { return BlockKind.ModuleRef; }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        for (int i = 0; i < Count; i++)
        {
            ModuleRefList.ModuleRefRow row = new ModuleRefList.ModuleRefRow();
            // The name offset's width is chosen by UseLongOffset, the same flag ComputeSize uses,
            // so rows read here stay in step with the computed size.
            row.NameOffset = reader.ReadCount(UseLongOffset);
            Entries.Add(row);
        }
    }

    internal override void ComputeSize()
    {
        // A row holds only the name offset, so one offset index is the whole row size.
        ComputedSize = GetIndexSize(UseLongOffset);
    }

    internal class ModuleRefRow
    {
        internal int NameOffset;
    }
}
