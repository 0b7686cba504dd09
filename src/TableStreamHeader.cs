/// <summary>
/// Header of the "#~" table stream: versions, heap-size flags and the masks of present and sorted
/// tables. SmallStringIndexes, SmallGuidIndexes and SmallBlobIndexes tell that those heap indexes are 2 bytes wide.
/// </summary>
internal class TableStreamHeader
{
    internal int Reserved;
    internal byte MajorVersion;
    internal byte MinorVersion;
    internal byte HeapSizes;
    internal ulong Valid;
    internal ulong Sorted;

    internal void Read(ByteReader reader)
    {
        Reserved = reader.ReadInt32();
        MajorVersion = reader.ReadByte();
        MinorVersion = reader.ReadByte();
        HeapSizes = reader.ReadByte();
        reader.ReadByte();
        Valid = reader.ReadUInt64();
        Sorted = reader.ReadUInt64();
        // Bit 6 of the heap sizes announces 4 extra bytes after the row counts.
    }

    internal bool SmallStringIndexes()
    {
        return (HeapSizes & 1) == 0;
    }

    internal bool SmallGuidIndexes()
    {
        return (HeapSizes & 2) == 0;
    }

    internal bool SmallBlobIndexes()
    {
        return (HeapSizes & 4) == 0;
    }
}
