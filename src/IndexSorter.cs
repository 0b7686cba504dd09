class IndexSorter
{
    static private System.Collections.ArrayList items;
    static private string prefix = Strings._206();

    /// <summary>
    /// Reorders indices in place by name. Lists with one entry or none are left untouched.
    /// </summary>
    internal static void SortIndices(System.Collections.ArrayList entries, short[] indices, StringTable strings)
    {
        if (entries.Count > 1)
        {
            int count = indices.Length;
            items = new System.Collections.ArrayList();
            for (int i = 0; i < count; ++i)
            {
                StringPool.StringEntry entry = entries[indices[i]] as StringPool.StringEntry;
                string name = strings.GetAt(entry.Offset);
                _52 item = new _52();
                item._1 = name;
                item.hw = indices[i];
                // Names starting with the prefix are marked so that they sort ahead of all others.
                if (name.Length >= 6 && name.StartsWith(prefix))
                {
                    item.hx = true;
                }
                items.Add(item);
            }
            Sort(0, count - 1);
            for (int i = 0; i < count; ++i)
            {
                indices[i] = (items[i] as _52).hw;
            }
        }
    }

    /// <summary>
    /// Marked names come before unmarked ones. Within each group, order follows string.Compare.
    /// </summary>
    static private int Compare(_52 left, _52 right)
    {
        if (left.hx)
        {
            if (right.hx)
            {
                return string.Compare(left._1, right._1);
            }
            return -1;
        }
        if (right.hx)
        {
            return 1;
        }
        return string.Compare(left._1, right._1);
    }

    /// <summary>
    /// Quicksort on the static items list. It recurses on the left part and loops on the right, and
    /// is not reentrant.
    /// </summary>
    static private void Sort(int low, int high)
    {
        int i;
        do
        {
            i = low;
            int j = high;
            // The middle element is the pivot, for example index 5 for the range 2 to 8.
            _52 pivot = items[(low + high) >> 1] as _52;

            while (true)
            {
                while (Compare(items[i] as _52, pivot) < 0)
                {
                    ++i;
                }
                while (Compare(items[j] as _52, pivot) > 0)
                {
                    --j;
                }
                if (i <= j)
                {
                    object swap = items[i];
                    items[i] = items[j];
                    items[j] = swap;
                    ++i;
                    --j;
                }

                if (i > j)
                {
                    break;
                }
            }

            if (low < j)
            {
                Sort(low, j);
            }
            low = i;
        }
        while (i < high);
    }
}
