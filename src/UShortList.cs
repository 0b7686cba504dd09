/// <summary>
/// Growable list of ushorts with a default capacity of 4 that doubles when full. Clear only resets
/// Count. WriteTo writes Count and then each value. ReadFrom clears the list and reads a UInt16
/// count followed by that many UInt16 values, which matches the order WriteTo writes.
/// </summary>
internal class UShortList {
    private ushort[] items;
    internal ushort Count;

    internal ushort this[int index]
    {
        get{ return items[index];}set {
        items[index] = value;
        }
    }

    internal UShortList() : this(4) {
    }

    internal UShortList(short capacity) {
        items = new ushort[capacity];
        Count = 0;
    }

    internal void Clear() {
        Count = 0;
    }

    internal void Add(ushort value) {
        if (Count == items.Length) {
            ushort[] old = items;
            items = new ushort[Count * 2];
            for (int i = 0; i < old.Length; i++)
                items[i] = old[i];
        }
        items[Count] = value;
        ++Count;
    }

    internal void WriteTo(Writer writer) {
        writer.Write(Count);
        for (int i = 0; i < Count; i++)
            writer.Write(items[i]);
    }

    internal void ReadFrom(ByteReader reader) {
        Clear();
        ushort count = reader.ReadUInt16();
        for (int i = 0; i < count; i++)
            Add(reader.ReadUInt16());
    }
}
