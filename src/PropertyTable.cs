/// <summary>
/// Reads the Property table rows: flags, a name and a signature.
/// </summary>
internal class PropertyTable : RecordBase
{
    internal PropertyTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType
    {
        get { return BlockKind.Property; }
    }

    /// <summary>
    /// Columns are read in row order: 2 bytes of flags, then the name and signature offsets, whose
    /// width ReadCount takes from UseLongOffset and UseLongSize.
    /// </summary>
    internal override void ReadEntries(ByteReader reader)
    {
        for (int i = 0; i < Count; i++)
        {
            PropertyTable.PropertyRow row = new PropertyTable.PropertyRow();
            row.Flags = reader.ReadUInt16();
            row.NameOffset = reader.ReadCount(UseLongOffset);
            row.SignatureOffset = reader.ReadCount(UseLongSize);
            Entries.Add(row);
        }
    }

    /// <summary>
    /// Must match what ReadEntries reads: 2 bytes for the flags plus one index size for each
    /// offset, so with both indexes 2 bytes wide a row is 6 bytes.
    /// </summary>
    internal override void ComputeSize()
    {
        ComputedSize = 2 + GetIndexSize(UseLongOffset) + GetIndexSize(UseLongSize);
    }

    internal class PropertyRow
    {
        internal ushort Flags;
        internal int NameOffset;
        internal int SignatureOffset;
    }
}
