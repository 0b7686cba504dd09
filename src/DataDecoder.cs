partial class DataDecoder
{
    /// <summary>
    /// The expression built by TryBuild or StrandMerger.BuildOr. NextCode hands it to NodeReplacer.
    /// </summary>
    private static DataType result;
    /// <summary>
    /// A 32-byte header of four pairs of 32-bit integers, followed by the records that Seek,
    /// SkipRecords and TryBuild walk.
    /// </summary>
    private static byte[] data;
    private static int[] offsets;
    private static int[] lengths;
    /// <summary>
    /// Built by the static constructor as running products of 3, 4, 5 and so on: 1, 3, 12, 60, 360,
    /// 2520.
    /// </summary>
    private static int[] multipliers;
    /// <summary>
    /// The read cursor into data, shared by Seek, SkipRecords and TryBuild. TryBuild leaves it just
    /// past the record's closing 7.
    /// </summary>
    private static int position;
    /// <summary>
    /// Set only at the end of the static constructor, once the header and multipliers are ready.
    /// NextCode uses the table only when it is set.
    /// </summary>
    private static bool loaded;
    /// <summary>
    /// Holds the enclosing chains while a group opened by code 1 is built. Code 2 pops one and
    /// appends the finished group to it.
    /// </summary>
    private static System.Collections.Stack pending;
    /// <summary>
    /// Returns -1 when an expression was built and set as the current node. Otherwise it returns
    /// the selection count, which ResolveDefault treats as failure. The table is tried only for six
    /// or fewer selections; when that fails, StrandMerger.BuildOr(false) is tried.
    /// </summary>
    internal static int NextCode()
    {
        // Makes sure SelectionOrder.ArrangeAll runs exactly once, whether or not the table path
        // was taken.
        bool arranged = false;
        if (loaded && NodeSelection.Count <= 6)
        {
            SelectionOrder.ArrangeAll();
            arranged = true;
            Seek();
            if (TryBuild())
            {
                NodeReplacer.SetCurrentNode(result);
                return -1;
            }
        }
        if (!arranged)
        {
            SelectionOrder.ArrangeAll();
        }
        result = StrandMerger.BuildOr(false);
        if (result != null)
        {
            NodeReplacer.SetCurrentNode(result);
            return -1;
        }
        return NodeSelection.Count;
    }
    static DataDecoder()
    {
        offsets = new int[4];
        lengths = new int[4];
        multipliers = new int[6];
        pending = new System.Collections.Stack(40);
        loaded = false;
        data = Resources.ReadBytes("DisSharp.data1.resources");
        // Reads the four offset and length pairs from bytes 0 to 31. This is why records begin at
        // byte 32.
        int offset = 0;
        for (int i = 0; i < 4; i++)
        {
            offsets[i] = System.BitConverter.ToInt32(data, offset);
            offset += 4;
            lengths[i] = System.BitConverter.ToInt32(data, offset);
            offset += 4;
        }
        int product = 1;
        for (int i = 0; i < 6; i++)
        {
            multipliers[i] = product;
            product *= i + 3;
        }
        loaded = true;
    }
    /// <summary>
    /// A record is either a single 0 byte (nothing to build) or a run of bytes ending in 7. For
    /// example, skipping the two records 0 and 1 5 6 2 7 advances position by 1 + 5 = 6 bytes.
    /// </summary>
    private static void SkipRecords(int count)
    {
        for (int i = 0; i < count; i++)
        {
            byte code = data[position];
            if (code != 0)
            {
                do
                {
                    position++;
                    code = data[position];
                } while (code != 7);
            }
            position++;
        }
    }
    /// <summary>
    /// Returns false on a 0 record so the caller can fall back. Otherwise it runs the record's
    /// codes until 7: 1 opens a nested chain, 2 closes it into the outer one, 3 and 4 set the
    /// current chain's separator, and 5 and 6 append the next selected entry's expression after
    /// navigating it with opposite flags. Any other code throws DecodeException.
    /// </summary>
    private static bool TryBuild()
    {
        byte code = data[position];
        if (code == 0)
        {
            return false;
        }
        SelectedEntry entry = null;
        LogicalChainExpression current = new LogicalChainExpression();
        int index = 0;
        while (true)
        {
            code = data[position];
            LogicalChainExpression inner;
            switch (code)
            {
                case 1:
                    pending.Push(current);
                    current = new LogicalChainExpression();
                    break;
                case 2:
                    inner = current;
                    current = pending.Pop() as LogicalChainExpression;
                    Append(current, inner);
                    break;
                case 3:
                    current.Separator = SeparatorKind.LogicalAnd;
                    break;
                case 4:
                    current.Separator = SeparatorKind.LogicalOr;
                    break;
                case 5:
                    // index counts the entries already used, so codes 5 and 6 take the selection's
                    // entries strictly in order.
                    entry = NodeSelection.Items[index].Entry;
                    TreeNavigator.Navigate(entry, false, true);
                    Append(current, entry.innerExpression);
                    index++;
                    break;
                case 6:
                    entry = NodeSelection.Items[index].Entry;
                    TreeNavigator.Navigate(entry, true, false);
                    Append(current, entry.innerExpression);
                    index++;
                    break;
                case 7:
                    break;
                default:
                    throw new DecodeException();
            }
            position++;
            if (code == 7)
            {
                break;
            }
        }
        result = current;
        return true;
    }
    /// <summary>
    /// Grows Items by copying into an array one longer, so n appends copy about n*n/2 elements. A
    /// null Items becomes a one-element array.
    /// </summary>
    private static void Append(LogicalChainExpression sequence, DataType item)
    {
        DataType[] items = sequence.Items;
        if (items == null)
        {
            items = new DataType[1];
            items[0] = item;
            sequence.Items = items;
            return;
        }
        DataType[] grown = new DataType[items.Length + 1];
        for (int i = 0; i < items.Length; i++)
        {
            grown[i] = items[i];
        }
        grown[items.Length] = item;
        sequence.Items = grown;
    }
    /// <summary>
    /// Finds the record for the arranged selection. Table t (t = 0 to 3) holds the records for
    /// t + 3 selections, one per way their links can be set, in a mixed-radix order: entry i
    /// (all but the last) has one digit, 0 when it links to the node after the selection, 1 when
    /// it links elsewhere, and 2 + k when it links to the k-th entry after it; the digit of entry
    /// Count - 2 counts 1, the one before it 3, then 12, 60 and 360 (multipliers). With fewer
    /// than three selections there is no table: the byte after the header is a record of its own.
    /// </summary>
    private static void Seek()
    {
        // Example with four selections: entry 0 links From to NextIndex 2 (digit 2 + 2 - 0 - 1 =
        // 3), entry 1 links To (digit 0), and entry 2 links elsewhere (digit 1). That gives index
        // 3*12 + 0*3 + 1*1 = 37, so the search starts at offsets[1] and skips 37 records.
        int count = NodeSelection.Count;
        if (count < 3)
        {
            // 32 is the first byte after the header.
            position = 32;
            return;
        }
        int index = 0;
        for (int i = 0; i < count - 1; i++)
        {
            SelectionStackEntry item = NodeSelection.Items[i];
            int digit;
            if (item.LinkKind == SelectionLinkKind.From)
            {
                digit = 2 + item.NextIndex - i - 1;
            }
            else if (item.LinkKind == SelectionLinkKind.To)
            {
                digit = 0;
            }
            else
            {
                digit = 1;
            }
            index += digit * multipliers[count - 2 - i];
        }
        // Table t serves t + 3 selections, hence the count - 3.
        position = offsets[count - 3];
        SkipRecords(index);
    }
}
