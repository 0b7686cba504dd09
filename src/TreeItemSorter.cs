internal partial class TreeItemSorter {
    // List needs sorting
    private System.Collections.ArrayList list;
    // Standard in-place QuickSort algorithm
    private void QuickSort(int low, int high) {
	int left;
	do {
	    left = low;
	    int right = high;
	    // low + high >> 1 parses as (low + high) >> 1, the midpoint. The pivot is a reference held by value,
	    // so swaps do not change it.
	    TreeItem pivot = list[low + high >> 1] as TreeItem;
	    do {
		while (this.Compare(list[left] as TreeItem, pivot) < 0) {
		    left++;
		}
		while (this.Compare(list[right] as TreeItem, pivot) > 0) {
		    right--;
		}
		if (left <= right) {
		    object swap = list[left];
		    list[left] = list[right];
		    list[right] = swap;
		    left++;
		    right--;
		}
	    } while (left <= right);
	    // Recurses only on the left part and loops on the right part, which limits stack depth for
	    // the right side.
	    if (low < right) {
		this.QuickSort(low, right);
	    }
	    low = left;
	} while (left < high);
    }
    /// <summary>
    /// Groups items by kind, then orders each group by name.
    /// </summary>
    private int Compare(TreeItem x, TreeItem y) {
	int kind = (int)x.Kind - (int)y.Kind;
	if (kind != 0) {
	    return kind;
	}
	return string.Compare(x.Name, y.Name);
    }
    internal void Sort(System.Collections.ArrayList items) {
	// Lists with fewer than two items are already sorted and are left untouched.
	if (items.Count > 1) {
	    this.list = items;
	    this.QuickSort(0, items.Count - 1);
	}
    }
    // Sort from element n onwards
    internal void Sort(System.Collections.ArrayList items, int start) {
	int count = items.Count;
	// A start index at or past the end does nothing. Items before start are left where they are.
	if (count > 1 && start < count) {
	    this.list = items;
	    this.QuickSort(start, items.Count - 1);
	}
    }
}
