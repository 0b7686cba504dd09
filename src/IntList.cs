/// <summary>
/// Growable list of ints backed by an array. Add doubles the capacity when full: the default is 10,
/// so the 11th Add grows it to 20. Clear only resets Count. The indexer reads the backing array
/// without checking against Count, and ToArray copies just the first Count values.
/// </summary>
internal class IntList {
    private int[] items;
    internal int Count;

    internal int this[int index]
    {
        get{ return items[index];}set {
        items[index] = value;
        }
    }

    internal IntList() : this(10) {
    }

    internal IntList(int capacity) {
        items = new int[capacity];
        Count = 0;
    }

    internal void Clear() {
        Count = 0;
    }

    internal void Add(int value) {
        if (Count == items.Length) {
            int[] old = items;
            items = new int[Count * 2];
            for (int i = 0; i < old.Length; i++)
                items[i] = old[i];
        }
        items[Count] = value;
        Count++;
    }

    internal int[] ToArray() {
        int[] result = new int[Count];
        for (int i = 0; i < Count; i++)
            result[i] = items[i];
        return result;
    }
}
