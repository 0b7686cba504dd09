/// <summary>
/// A static, growable array of records, each pairing a position with either an int or a
/// Layout.FieldRow. Add increments count before it calls EnsureCapacity, which doubles capacity
/// once count reaches it.
/// </summary>
internal class RecordBuffer
{
    private static bool enabled;
    private static int count;

    private static void Reset()
    {
        count = 0;
    }

    private static void EnsureCapacity()
    {
        if (count >= capacity)
        {
            capacity *= 2;
            RecordBuffer.Record[] old = records;
            records = new RecordBuffer.Record[capacity];
            // Count already includes the record being added, so copying count - 1 entries moves
            // every earlier record. For example, adding the 100th record sets count to 100; the
            // array grows to 200, indices 0 to 98 are copied, and then index 99 is written.
            for (int i = 0; i < count - 1; i++)
            {
                records[i] = old[i];
            }
        }
    }

    private static void Add(int value, long position)
    {
        int index = count;
        count++;
        EnsureCapacity();
        records[index].intValue = value;
        records[index].longValue = position;
    }

    private static void Add(Layout.FieldRow value, long position)
    {
        int index = count;
        count++;
        EnsureCapacity();
        records[index].longValue = position;
        records[index].valueRef = value;
    }

    /// <summary>
    /// Records and capacity must start equal, because EnsureCapacity treats capacity as the array
    /// length.
    /// </summary>
    private static RecordBuffer.Record[] records = new RecordBuffer.Record[100];
    private static int capacity = 100;

    private struct Record
    {
        internal long longValue;
        internal int intValue;
        internal Layout.FieldRow valueRef;
    }
}
