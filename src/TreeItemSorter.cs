internal partial class TreeItemSorter {
    // List needs sorting
    private System.Collections.ArrayList list;
    // Standard in-place QuickSort algorithm
    private void QuickSort(int x, int y) {
	int @as;
	do {
	    @as = x;
	    int by = y;
	    // x + y >> 1 parses as (x + y) >> 1, the midpoint. The pivot is a reference held by value,
	    // so swaps do not change it.
	    TreeItem @do = list[x + y >> 1] as TreeItem;
	    do {
		while (this.Compare(list[@as] as TreeItem, @do) < 0) {
		    @as++;
		}
		while (this.Compare(list[by] as TreeItem, @do) > 0) {
		    by--;
		}
		if (@as <= by) {
		    object @if = list[@as];
		    list[@as] = list[by];
		    list[by] = @if;
		    @as++;
		    by--;
		}
	    } while (@as <= by);
	    // Recurses only on the left part and loops on the right part, which limits stack depth for
	    // the right side.
	    if (x < by) {
		this.QuickSort(x, by);
	    }
	    x = @as;
	} while (@as < y);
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
    internal void Sort(System.Collections.ArrayList x) {
	// Lists with fewer than two items are already sorted and are left untouched.
	if (x.Count > 1) {
	    this.list = x;
	    this.QuickSort(0, x.Count - 1);
	}
    }
    // Sort from element n onwards
    internal void Sort(System.Collections.ArrayList x, int y) {
	int @as = x.Count;
	// A start index at or past the end does nothing. Items before y are left where they are.
	if (@as > 1 && y < @as) {
	    this.list = x;
	    this.QuickSort(y, x.Count - 1);
	}
    }
}
