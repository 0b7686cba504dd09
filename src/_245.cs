/// <summary>
/// Header of the "#~" table stream: versions, heap-size flags and the masks of present and sorted
/// tables. _3, _4 and _5 are true when the string, GUID and blob heap indexes are 2 bytes wide.
/// </summary>
internal class _245
{
    internal int Reserved;
    internal byte MajorVersion;
    internal byte MinorVersion;
    internal byte HeapSizes;
    internal ulong zv;
    internal ulong Sorted;

    internal void Read(ByteReader reader)
    {
        Reserved = reader.ReadInt32();
        MajorVersion = reader.ReadByte();
        MinorVersion = reader.ReadByte();
        HeapSizes = reader.ReadByte();
        reader.ReadByte();
        zv = reader.ReadUInt64();
        Sorted = reader.ReadUInt64();
        // Bit 6 of the heap sizes announces 4 extra bytes after the row counts.
    }

    internal bool _3()
    {
        return (HeapSizes & 1) == 0;
    }

    internal bool _4()
    {
        return (HeapSizes & 2) == 0;
    }

    internal bool _5()
    {
        return (HeapSizes & 4) == 0;
    }
}
