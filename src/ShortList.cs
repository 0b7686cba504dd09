/// <summary>
/// Growable list of shorts with a default capacity of 4. Add doubles the capacity when full, Clear
/// only resets Count, and the indexer reads the backing array without checking against Count.
/// </summary>
internal class ShortList {
    private short[] items;
    internal short Count;

    internal short this[int index]
    {
        get{ return items[index];}set {
        items[index] = value;
        }
    }

    internal ShortList() : this(4) {
    }

    internal ShortList(short capacity) {
        items = new short[capacity];
        Count = 0;
    }

    internal void Clear() {
        Count = 0;
    }

    internal void Add(short value) {
        if (Count == items.Length) {
            short[] old = items;
            items = new short[Count * 2];
            for (int i = 0; i < old.Length; i++)
                items[i] = old[i];
        }
        items[Count] = value;
        Count++;
    }
}
