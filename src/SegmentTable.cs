/// <summary>
/// Holds Count fixed-size segment records, starting at startOffset, and maps an address to a
/// position through the first segment whose range covers it.
/// </summary>
internal class SegmentTable {
    internal int startOffset;
    internal int Count;
    private Segment[] segments;

    internal SegmentTable(int offset, int count) {
        startOffset = offset;
        this.Count = count;
        segments = new Segment[count];
    }

    /// <summary>
    /// Each record takes 40 bytes: 8 raw bytes, six Int32 values, two Int16 values and one UInt32.
    /// The reads must keep this order.
    /// </summary>
    internal void Load(ByteReader reader) {
        reader.SetPosition(startOffset);
        for (int i = 0; i < Count; i++) {
            Segment segment = new Segment();
            segment.Data = reader.ReadBytes(8);
            segment.Index = reader.ReadInt32();
            segment.Begin = reader.ReadInt32();
            segment.Length = reader.ReadInt32();
            // End is exclusive: a segment covers Begin up to End - 1.
            segment.End = segment.Begin + segment.Length;
            segment.Offset = reader.ReadInt32();
            segment.Step = reader.ReadInt32();
            segment.Padding = reader.ReadInt32();
            segment.Left = reader.ReadInt16();
            segment.Top = reader.ReadInt16();
            segment.Color = reader.ReadUInt32();
            segments[i] = segment;
        }
    }

    /// <summary>
    /// Returns -1 when the address is zero or negative, or when no segment covers it. When ranges
    /// overlap, the lower index wins. Example: Begin 0x1000, Length 0x200, Offset 0x400 maps 0x1010
    /// to 0x410.
    /// </summary>
    internal int Translate(int address) {
        if (address > 0) {
            for (int i = 0; i < Count; i++) {
                Segment segment = segments[i];
                if (address >= segment.Begin && address < segment.End) return (address - segment.Begin + segment.Offset);
            }
        }
        return -1;
    }

    internal class Segment {
        internal byte[] Data = new byte[8];
        internal int Index;
        internal int Begin;
        internal int Length;
        internal int End;
        internal int Offset;
        internal int Step;
        internal int Padding;
        internal short Left;
        internal short Top;
        internal uint Color;
    }
}
