/*
 * Sorts an ArrayList of Config objects in place by ascending order value, using a quicksort that
 * partitions around the middle element's order. It recurses into the left part and loops on the
 * right part instead of recursing. Equal orders can change places.
 */
using System.Collections;

internal class ConfigSorter
{
    private ArrayList entries;

    private void Sort(int low, int high)
    {
        int left;
        do
        {
            left = low;
            int right = high;
            // The pivot value is copied before any swap, so moving the middle element does not
            // change it.
            int pivot = (entries[low + high >> 1] as Config).order;
            do
            {
                while ((entries[left] as Config).order < pivot)
                {
                    left++;
                }
                while ((entries[right] as Config).order > pivot)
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
        // An empty list is left untouched. A single item passes this check, and Sort returns after
        // one partition with nothing moved.
        if (items.Count > 0)
        {
            entries = items;
            this.Sort(0, items.Count - 1);
        }
    }
}
