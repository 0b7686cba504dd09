/// <summary>
/// Holds Count fixed-size segment records, starting at startOffset, and maps an address to a
/// position through the first segment whose range covers it.
/// </summary>
internal class SegmentTable {
    internal int startOffset;
    internal int Count;
    private Segment[] sections;

    internal SegmentTable(int offset, int count) {
        startOffset = offset;
        this.Count = count;
        sections = new Segment[count];
    }

    /// <summary>
    /// Each record takes 40 bytes: 8 raw bytes, six Int32 values, two Int16 values and one UInt32.
    /// The reads must keep this order.
    /// </summary>
    internal void Load(ByteReader reader) {
        reader.SetPosition(startOffset);
        for (int i = 0; i < Count; i++) {
            Segment section = new Segment();
            section.Name = reader.ReadBytes(8);
            section.VirtualSize = reader.ReadInt32();
            section.VirtualAddress = reader.ReadInt32();
            section.SizeOfRawData = reader.ReadInt32();
            // End is exclusive: a section covers VirtualAddress up to End - 1.
            section.End = section.VirtualAddress + section.SizeOfRawData;
            section.PointerToRawData = reader.ReadInt32();
            section.PointerToRelocations = reader.ReadInt32();
            section.PointerToLinenumbers = reader.ReadInt32();
            section.NumberOfRelocations = reader.ReadInt16();
            section.NumberOfLinenumbers = reader.ReadInt16();
            section.Characteristics = reader.ReadUInt32();
            sections[i] = section;
        }
    }

    /// <summary>
    /// Returns -1 when the address is zero or negative, or when no segment covers it. When ranges
    /// overlap, the lower index wins. Example: VirtualAddress 0x1000, SizeOfRawData 0x200 and
    /// PointerToRawData 0x400 map 0x1010 to 0x410.
    /// </summary>
    internal int Translate(int address) {
        if (address > 0) {
            for (int i = 0; i < Count; i++) {
                Segment section = sections[i];
                if (address >= section.VirtualAddress && address < section.End) return (address - section.VirtualAddress + section.PointerToRawData);
            }
        }
        return -1;
    }

    internal class Segment {
        internal byte[] Name = new byte[8];
        internal int VirtualSize;
        internal int VirtualAddress;
        internal int SizeOfRawData;
        internal int End;
        internal int PointerToRawData;
        internal int PointerToRelocations;
        internal int PointerToLinenumbers;
        internal short NumberOfRelocations;
        internal short NumberOfLinenumbers;
        internal uint Characteristics;
    }
}
