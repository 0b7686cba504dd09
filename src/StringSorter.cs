/*
 * Sorts an ArrayList of strings in place, in ascending string.Compare order, with a quicksort that
 * takes the middle element as its pivot. The list is held in a static field during the recursion.
 * Lists with fewer than two items are left untouched.
 */
using System.Collections;

internal class StringSorter {
    private static ArrayList items;

    private static void QuickSort(int low, int high) {
        int left;
        do {
            left = low;
            int right = high;
            string pivot = (string)items[(low + high) >> 1];
            while (true) {
                while (string.Compare((string)items[left], pivot) < 0) left++;
                while (string.Compare((string)items[right], pivot) > 0) right--;
                if (left <= right) {
                    object swap = items[left];
                    items[left] = items[right];
                    items[right] = swap;
                    left++;
                    right--;
                }
                if (left > right) break;
            }
            // Recurses into the left part and handles the right part by looping, not by recursing.
            if (low < right) QuickSort(low, right);
            low = left;
        } while (left < high);
    }

    internal static void Sort(ArrayList list) {
        if (list.Count > 1) {
            items = list;
            QuickSort(0, list.Count - 1);
        }
    }
}
