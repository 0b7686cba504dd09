/// <summary>
/// Reads the AssemblyRefOS table rows: platform, major and minor version, and the assembly
/// reference they belong to.
/// </summary>
internal class AssemblyRefOSTable : RecordBase
{
    internal AssemblyRefOSTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType
    {
        get { return BlockKind.AssemblyRefOS; }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        // The AssemblyRef column is narrow when that table's row count fits in 16 bits, and
        // ReadCount takes the same flag so that it reads the matching width.
        bool small = Options.AssemblyRefTable.FitsIn16Bits();
        for (int i = 0; i < Count; i++)
        {
            AssemblyRefOSTable.OsRow row = new AssemblyRefOSTable.OsRow();
            row.Platform = reader.ReadUInt32();
            row.Major = reader.ReadUInt32();
            row.Minor = reader.ReadUInt32();
            row.AssemblyRef = reader.ReadCount(small);
            Entries.Add(row);
        }
    }

    internal override void ComputeSize()
    {
        // A row is three 4-byte fields (12 bytes) plus the AssemblyRef index. With a 2-byte index,
        // for example, a row takes 14 bytes.
        ComputedSize = 12 + GetIndexSize(Options.AssemblyRefTable.FitsIn16Bits());
    }

    internal class OsRow
    {
        internal uint Platform;
        internal uint Major;
        internal uint Minor;
        internal int AssemblyRef;
    }
}
