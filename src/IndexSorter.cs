/// <summary>
/// Reorders an array of short indices into a string entry list so that the names they point to come
/// out sorted. SortIndices looks up each name, builds one sort record per index in the static items
/// list, sorts that list in place with Sort and Compare, and copies the indices back in the new
/// order. The items list is shared state that each call replaces.
/// </summary>
class IndexSorter
{
    static private System.Collections.ArrayList items;
    static private string prefix = Strings._206();

    internal static void SortIndices(System.Collections.ArrayList entries, short[] indices, StringTable strings)
    {
        // The guard tests entries, not indices: when there is at most one entry, indices is
        // returned untouched.
        if (entries.Count > 1)
        {
            int count = indices.Length;
            items = new System.Collections.ArrayList();
            for (int i = 0; i < count; ++i)
            {
                StringPool.StringEntry entry = entries[indices[i]] as StringPool.StringEntry;
                string name = strings.GetAt(entry.Offset);
                IndexSortEntry item = new IndexSortEntry();
                item.Name = name;
                item.Index = indices[i];
                // Names of six or more characters that begin with prefix are flagged, and flagged
                // names sort before every unflagged name.
                if (name.Length >= 6 && name.StartsWith(prefix))
                {
                    item.SortsFirst = true;
                }
                items.Add(item);
            }
            Sort(0, count - 1);
            for (int i = 0; i < count; ++i)
            {
                indices[i] = (items[i] as IndexSortEntry).Index;
            }
        }
    }

    /// <summary>
    /// Flagged records come before unflagged ones, and within either group string.Compare decides,
    /// using the current culture. For example, a flagged left against an unflagged right gives -1
    /// without comparing the names.
    /// </summary>
    static private int Compare(IndexSortEntry left, IndexSortEntry right)
    {
        if (left.SortsFirst)
        {
            if (right.SortsFirst)
            {
                return string.Compare(left.Name, right.Name);
            }
            return -1;
        }
        if (right.SortsFirst)
        {
            return 1;
        }
        return string.Compare(left.Name, right.Name);
    }

    /// <summary>
    /// Quicksort over items with inclusive bounds. It partitions around the middle record, recurses
    /// on the left part and handles the right part by moving low up to i and looping.
    /// </summary>
    static private void Sort(int low, int high)
    {
        int i;
        do
        {
            i = low;
            int j = high;
            // The pivot is the record at the midpoint, so low 2 and high 7 pick index 4. It is
            // held as an object reference, so swaps that move it in the list do not change what is
            // compared against.
            IndexSortEntry pivot = items[(low + high) >> 1] as IndexSortEntry;

            while (true)
            {
                while (Compare(items[i] as IndexSortEntry, pivot) < 0)
                {
                    ++i;
                }
                while (Compare(items[j] as IndexSortEntry, pivot) > 0)
                {
                    --j;
                }
                // After a swap both cursors step past the swapped pair. Once they cross, nothing
                // left of i sorts after the pivot and nothing right of j sorts before it.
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
