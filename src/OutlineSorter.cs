using System.Collections;

/// <summary>
/// Sorts outline entries ascending by group (the start of their try) in place; the sort is not stable.
/// </summary>
internal class OutlineSorter
{
    static ArrayList entries;

    static void Sort(int low, int high)
    {
        int left;
        do
        {
            left = low;
            int right = high;
            // The pivot is the group value, taken before any swaps move the middle element.
            int pivot = (entries[low + high >> 1] as OutlineEntry).Group;
            do
            {
                while ((entries[left] as OutlineEntry).Group < pivot)
                {
                    left++;
                }
                while ((entries[right] as OutlineEntry).Group > pivot)
                {
                    right--;
                }
                if (left <= right)
                {
                    object temp = entries[left];
                    entries[left] = entries[right];
                    entries[right] = temp;
                    left++;
                    right--;
                }
            }
            while (left <= right);
            if (low < right)
            {
                Sort(low, right);
            }
            low = left;
        }
        while (left < high);
    }

    /// <summary>
    /// Zero or one item needs no sorting.
    /// </summary>
    internal static void SortItems(ArrayList items)
    {
        if (items.Count > 1)
        {
            entries = items;
            Sort(0, items.Count - 1);
        }
    }
}
