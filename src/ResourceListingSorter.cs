/*
 * Sorts resource listing lines by Name with string.Compare, using a quicksort on the list in
 * place; the list is kept in the static items field while SortRange runs, so one sort must finish
 * before the next begins.
 */
using System.Collections;

/// <summary>
/// Sorts an ArrayList of ResourceListingLine listing lines in place by name.
/// </summary>
internal class ResourceListingSorter
{
	private static ArrayList items;

	internal static void SortByName(ArrayList list)
	{
		// A list of 0 or 1 lines is already sorted.
		if (list.Count > 1)
		{
			items = list;
			SortRange(0, list.Count - 1);
		}
	}

	/// <summary>
	/// Partitions around the middle line's name, recurses into the left part (low to right) and
	/// loops on the right part by moving low to left.
	/// </summary>
	private static void SortRange(int low, int high)
	{
		int left;
		do
		{
			left = low;
			int right = high;
			string pivot = (items[(low + high) >> 1] as ResourceListingLine).Name;
			do
			{
				while (string.Compare((items[left] as ResourceListingLine).Name, pivot) < 0)
				{
					left++;
				}
				while (string.Compare((items[right] as ResourceListingLine).Name, pivot) > 0)
				{
					right--;
				}
				if (left <= right)
				{
					object swap = items[left];
					items[left] = items[right];
					items[right] = swap;
					left++;
					right--;
				}
			}
			while (left <= right);
			if (low < right)
			{
				SortRange(low, right);
			}
			low = left;
		}
		while (left < high);
	}
}
