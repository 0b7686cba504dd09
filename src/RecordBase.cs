abstract partial class RecordBase
{
    internal ModuleContext Options;
    internal int Count;
    internal int Offset;
    internal int ComputedSize;
    internal int ContentSize;
    protected bool UseLongOffset;
    protected bool UseLongSize;
    protected bool UseLongRef;

    internal abstract BlockKind RecordType { get; }
    internal abstract void ReadEntries(ByteReader reader);
    internal abstract void ComputeSize();

    internal RecordBase(ModuleContext options)
    {
        Options = options;
        // Entries starts with one plain object at index 0, so the first row ReadEntries adds lands
        // at index 1.
        Entries.Add(new object());
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal string GetTypeName()
    {
        return RecordType.ToString();
    }

    internal System.Collections.ArrayList Entries = new System.Collections.ArrayList();

    /// <summary>
    /// Each test is strictly below the power of two: 32767 rows fit in 15 bits, but 32768 do not.
    /// </summary>
    internal bool FitsIn16Bits()
    {
        return Count < 65536;
    }

    internal bool FitsIn15Bits()
    {
        return Count < 32768;
    }

    internal bool FitsIn14Bits()
    {
        return Count < 16384;
    }

    internal bool FitsIn13Bits()
    {
        return Count < 8192;
    }

    internal bool FitsIn12Bits()
    {
        return Count < 4096;
    }

    internal bool FitsIn11Bits()
    {
        return Count < 2048;
    }

    /// <summary>
    /// Records the start offset, takes the three index widths from the header, lets the subclass
    /// compute its row size and returns where the next record begins: 10 rows of 8 bytes from
    /// offset 100 end at 180.
    /// </summary>
    internal virtual int Layout(int offset)
    {
        Offset = offset;
        UseLongOffset = Options.HeaderInfo.SmallStringIndexes();
        UseLongSize = Options.HeaderInfo.SmallBlobIndexes();
        UseLongRef = Options.HeaderInfo.SmallGuidIndexes();
        ComputeSize();
        ContentSize = ComputedSize * Count;
        return Offset + ContentSize;
    }

    /// <summary>
    /// true gives a two-byte index, false a four-byte one.
    /// </summary>
    protected int GetIndexSize(bool isShort)
    {
        if (!isShort)
        {
            return 4;
        }
        return 2;
    }

    /// <summary>
    /// This reads rather than writes: it seeks to the Offset set by Layout and lets the subclass
    /// parse its rows there, so Layout must run first.
    /// </summary>
    internal void WriteTo(ByteReader reader)
    {
        reader.SetPosition(Offset);
        ReadEntries(reader);
    }
}
