/// <summary>
/// Sorts an IntList in place, in ascending order, by quicksort around the middle element. The left
/// part is sorted by recursion and the right part by looping. The list is held in a static field,
/// so sorts must not overlap. Lists of fewer than two items are left untouched.
/// </summary>
internal class QuickSorter
{
  #region internal
  internal static void Sort(IntList objArray)
  {
    //Quicksort follows
    if (objArray.Count > 1)
    {
      items = objArray;
      SortRange (0, items.Count - 1);
    }
  }
  #endregion
  #region private
  private static IntList items;

  private static void SortRange(int first, int last)
  {
    int low;
    do
    {
      low = first;
      int high = last;
      int pivotItem = items[(first + last)/2];

      do
      {
        while (items[low] < pivotItem)
          low ++;
        while (items[high] > pivotItem)
          high --;

        if (low <= high)
        {
          int swap = items[low];
          items[low] = items[high];
          items[high] = swap;
          low ++;
          high --;
        }
      }
      while (low <= high);

      if (first < high)
        SortRange(first, high);
      first = low;
    }
    while (low < last);
  }
  #endregion
}
