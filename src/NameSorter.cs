/*
 * Sorts an ArrayList of TreeItems in place by Name with a quicksort. The pivot is the middle
 * element, string.Compare orders the names, and the list is held in items during the sort.
 */
using System.Collections;
internal class NameSorter
{
	private ArrayList items;
	private void SortRange(int left, int right)
	{
		int i;
		do
		{
			i = left;
			int j = right;
			string pivot = (this.items[left + right >> 1] as TreeItem).Name;
			do
			{
				while (string.Compare((this.items[i] as TreeItem).Name, pivot) < 0)
				{
					i++;
				}
				while (string.Compare((this.items[j] as TreeItem).Name, pivot) > 0)
				{
					j--;
				}
				if (i <= j)
				{
					object swap = this.items[i];
					this.items[i] = this.items[j];
					this.items[j] = swap;
					i++;
					j--;
				}
			}
			while (i <= j);
			// The left part is sorted by recursion, while the outer loop handles the right part,
			// so recursion happens on one side only.
			if (left < j)
			{
				this.SortRange(left, j);
			}
			left = i;
		}
		while (i < right);
	}
	internal void Sort(ArrayList list)
	{
		if (list.Count > 1)
		{
			this.items = list;
			this.SortRange(0, list.Count - 1);
		}
	}
	/// <summary>
	/// Items before start stay where they are, and a start at or past the end does nothing.
	/// </summary>
	internal void SortFrom(ArrayList list, int start)
	{
		int count = list.Count;
		if (count <= 1 || start >= count)
		{
			return;
		}
		this.items = list;
		this.SortRange(start, list.Count - 1);
	}
}
