/*
 * Sorts an ArrayList of LayoutGroup objects in place by ascending Start, using a quicksort that
 * partitions around the middle element. It recurses into the left part and loops on the right
 * part.
 */
using System.Collections;

/// <summary>
/// Sorts layout groups ascending by start in place.
/// </summary>
internal class LayoutGroupSorter
{
    private ArrayList entries;

    private void Sort(int low, int high)
    {
        int left;
        do
        {
            left = low;
            int right = high;
            // The pivot value is taken before any swap, so moving the middle element does not
            // change it.
            int pivot = (entries[low + high >> 1] as LayoutGroup).Start;
            do
            {
                // Each scan stops at an element whose Start equals the pivot value, so both scans
                // stay within low and high.
                while ((entries[left] as LayoutGroup).Start < pivot)
                {
                    left++;
                }
                while ((entries[right] as LayoutGroup).Start > pivot)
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
                this.Sort(low, right);
            }
            low = left;
        }
        while (left < high);
    }

    internal void SortItems(ArrayList items)
    {
        // Lists with fewer than two items are returned as they are, and entries is not set.
        if (items.Count > 1)
        {
            entries = items;
            this.Sort(0, items.Count - 1);
        }
    }
}
