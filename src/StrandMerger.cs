internal partial class StrandMerger {
    // A linked list node
    private partial class Strand {
	// Linked list fields
	internal StrandMerger.Strand NextJoint;
	internal StrandMerger.Strand NextStrand;
	/// <summary>
	/// A joint list is reached through NextJoint. Each element's Target points at the strand it
	/// joins.
	/// </summary>
	internal StrandMerger.Strand Target;
	// This node
	// If Children==null then this node is a leaf
	internal SelectedEntry Leaf;
	// Else is the root of a new subtree
	internal StrandMerger.Strand[] Children;
	// Polarity of children
	internal bool Polarity;
	// Construct a leaf node
	// The selection entry the leaf was made from.
	internal SelectionStackEntry Info;
	internal Strand(SelectedEntry x, SelectionStackEntry y) {
	    this.Leaf = x;
	    this.Info = y;
	}
	// Construct an internal node
	internal Strand(StrandMerger.Strand[] x, bool y) {
	    this.Children = x;
	    this.Polarity = y;
	}
    }
    // Root of all strands
    private static StrandMerger.Strand root;
    // Number of strands
    private static int strandCount = 100;
    // Work array used to store strands
    private static StrandMerger.Strand[] workArray = new StrandMerger.Strand[100];
    // Flags on choice execution
    private static bool isSequence;
    private static bool isParallel;
    private static bool isAll;
    private static bool changed;
    // Plain "or" statement
    internal static DataType BuildOr(bool x) {
	// All three mode flags are reset before each build because they are static and would otherwise
	// carry over from the previous call.
	StrandMerger.isSequence = false;
	StrandMerger.isParallel = false;
	StrandMerger.isAll = false;
	return StrandMerger.Build(x);
    }
    // Sequence statement
    internal static DataType BuildSequence(bool x) {
	StrandMerger.isSequence = true;
	StrandMerger.isParallel = false;
	StrandMerger.isAll = false;
	return StrandMerger.Build(x);
    }
    // Parallel statement
    internal static DataType BuildParallel(bool x) {
	StrandMerger.isSequence = false;
	StrandMerger.isParallel = true;
	StrandMerger.isAll = false;
	return StrandMerger.Build(x);
    }
    // All statement
    internal static DataType BuildAll(bool x) {
	StrandMerger.isSequence = false;
	StrandMerger.isParallel = false;
	StrandMerger.isAll = true;
	return StrandMerger.Build(x);
    }
    // Test if strand x is not on its own joint list
    private static bool IsNotJoined(StrandMerger.Strand x) {
	// Only the strands after x are scanned; x itself is not checked as its own target.
	for (StrandMerger.Strand y = x.NextJoint; y != null; y = y.NextJoint) {
	    if (y.Target == x) {
		return false;
	    }
	}
	return true;
    }
    // Put the first n strands from x on array y
    private static void CopyStrands(StrandMerger.Strand x, StrandMerger.Strand[] y, int count) {
	StrandMerger.Strand strand = x;
	for (int i = 0; i < count; i++) {
	    y[i] = strand;
	    strand = strand.NextStrand;
	}
    }
    private static DataType BuildGroup(StrandMerger.Strand[] x, bool y, bool @as) {
	DataType[] parts = new DataType[x.Length];
	// The last child is built with a final argument of 1 and all the others with 0, so it gets
	// different handling. An empty array would make this index -1.
	int last = x.Length - 1;
	int i = 0;
	for (;
	     i < last; i = i + 1) {
	    parts[i] = StrandMerger.BuildStrand(x[i], y, @as, 0);
	}
	parts[last] = StrandMerger.BuildStrand(x[last], y, @as, 1);
	if (StrandMerger.isSequence) {
	    SeparatorKind sequenceKind;
	    // Sequence mode uses LogicalOr when y is false and LogicalAnd when y is true. Other modes use the
	    // reverse.
	    if (!y) {
		sequenceKind = SeparatorKind.LogicalOr;
	    } else {
		sequenceKind = SeparatorKind.LogicalAnd;
	    }
	    return new LogicalChainExpression(sequenceKind, parts);
	}
	SeparatorKind kind;
	if (!y) {
	    kind = SeparatorKind.LogicalAnd;
	} else {
	    kind = SeparatorKind.LogicalOr;
	}
	return new LogicalChainExpression(kind, parts);
    }
    // Replace leaf strand with activities
    private static DataType BuildLeaf(SelectedEntry x, bool y, bool @as) {
	if (StrandMerger.isSequence) {
	    // In sequence mode both flags follow !y. Otherwise the second flag follows y.
	    TreeNavigator.Navigate(x, !y, !y);
	} else {
	    TreeNavigator.Navigate(x, !y, y);
	}
	return x.innerExpression;
    }
    // Repeatedly remove deadlocks
    private static void RemoveDeadlocks() {
	int x = 0;
	bool y = true;
	// Each pass merges at most one child and then rescans from the root. The loop stops at 200
	// passes even if changes keep happening.
	do {
	    StrandMerger.changed = false;
	    StrandMerger.FindDeadlock(StrandMerger.root);
	    if (!StrandMerger.changed) {
		y = false;
	    }
	    x++;
	} while (y && x < 200);
    }
    // Find an s-s p-p deadlock
    private static void FindDeadlock(StrandMerger.Strand x) {
	if (x.Children == null) {
	    return;
	}
	StrandMerger.Strand[] y = x.Children;
	bool polarity = x.Polarity;
	for (int i = 0; i < y.Length; i++) {
	    StrandMerger.Strand child = y[i];
	    if (child.Children != null) {
		// A child with the same polarity as its parent is flattened into the parent. The merge
		// replaces the array being walked, so scanning stops here.
		if (child.Polarity == polarity) {
		    StrandMerger.MergeChild(x, i);
		    StrandMerger.changed = true;
		    return;
		}
		StrandMerger.FindDeadlock(child);
	    }
	}
    }
    // Merge child y into node x, to eliminate a deadlock
    private static void MergeChild(StrandMerger.Strand x, int y) {
	StrandMerger.Strand[] children = x.Children;
	StrandMerger.Strand child = children[y];
	StrandMerger.Strand[] grandchildren = child.Children;
	// Example: four children where child 1 has three children gives 4+3-1 = 6 slots, with the
	// grandchildren placed at 1..3.
	StrandMerger.Strand[] merged = new StrandMerger.Strand[children.Length + grandchildren.Length - 1];
	for (int i = 0; i < y; i++) {
	    merged[i] = children[i];
	}
	for (int j = 0; j < grandchildren.Length; j++) {
	    merged[y + j] = grandchildren[j];
	}
	for (int j = 0; j < children.Length - y - 1; j++) {
	    merged[y + grandchildren.Length + j] = children[y + 1 + j];
	}
	x.Children = merged;
    }
    // Store the removable joints on the scratch pad
    private static void StoreJoints() {
	StrandMerger.StoreLastJoint(StrandMerger.root.Children);
    }
    private static void StoreLastJoint(StrandMerger.Strand[] x) {
	// Only the last child is followed at each level, down to a single leaf. An empty Children
	// array would fail here.
	StrandMerger.Strand y = x[x.Length - 1];
	if (y.Children != null) {
	    StrandMerger.StoreLastJoint(y.Children);
	} else {
	    TreeNavigator.Navigate(y.Leaf, true, false);
	}
    }
    // Jump target of a strand that falls through past the selection.
    private static object fallThrough = new object();
    /// <summary>
    /// Joins the selected jumps (NodeSelection, linked by SelectionOrder) into one condition. Two
    /// neighbouring strands are joined while the second is reached only from the first: when both
    /// jump to the same place the join jumps when either does (or); when the first jumps just past
    /// the second the join jumps when the first does not and the second does (and). A strand is a
    /// leaf (an entry) or an and of its children, negated by its Polarity. x asks for the condition
    /// of the final jump being taken; otherwise of falling through past the selection. Null when
    /// the jumps do not make one condition; nothing is marked then.
    /// </summary>
    private static DataType Build(bool x) {
	int count = NodeSelection.Count;
	System.Collections.ArrayList strands = new System.Collections.ArrayList();
	System.Collections.ArrayList heads = new System.Collections.ArrayList();
	System.Collections.ArrayList targets = new System.Collections.ArrayList();
	for (int i = 0; i < count; i++) {
	    SelectionStackEntry info = NodeSelection.Items[i];
	    strands.Add(new StrandMerger.Strand(info.Entry, info));
	    heads.Add(info.Entry);
	    if (info.LinkKind == SelectionLinkKind.From) {
		targets.Add(NodeSelection.Items[info.NextIndex].Entry);
	    } else if (info.LinkKind == SelectionLinkKind.To) {
		targets.Add(StrandMerger.fallThrough);
	    } else {
		targets.Add(info.Next);
	    }
	}
	while (strands.Count > 1) {
	    bool merged = false;
	    for (int k = 0; k < strands.Count - 1 && !merged; k++) {
		// The second strand may be reached only by falling through the first.
		bool reached = false;
		for (int m = 0; m < targets.Count; m++) {
		    if (m != k && targets[m] == heads[k + 1]) {
			reached = true;
		    }
		}
		object after = k + 2 < strands.Count ? heads[k + 2] : StrandMerger.fallThrough;
		StrandMerger.Strand first = strands[k] as StrandMerger.Strand;
		StrandMerger.Strand second = strands[k + 1] as StrandMerger.Strand;
		StrandMerger.Strand joined = null;
		if (reached) {
		    continue;
		}
		if (targets[k] == targets[k + 1]) {
		    joined = StrandMerger.Join(StrandMerger.Negate(first), StrandMerger.Negate(second), true);
		} else if (targets[k] == after) {
		    joined = StrandMerger.Join(StrandMerger.Negate(first), second, false);
		}
		if (joined != null) {
		    strands[k] = joined;
		    targets[k] = targets[k + 1];
		    strands.RemoveAt(k + 1);
		    targets.RemoveAt(k + 1);
		    heads.RemoveAt(k + 1);
		    merged = true;
		}
	    }
	    if (!merged) {
		return null;
	    }
	}
	StrandMerger.root = strands[0] as StrandMerger.Strand;
	// Falling through is the negation of the final jump.
	return StrandMerger.BuildStrand(StrandMerger.root, StrandMerger.Encode(!x), false, 1);
    }
    private static StrandMerger.Strand Negate(StrandMerger.Strand x) {
	x.Polarity = !x.Polarity;
	return x;
    }
    /// <summary>
    /// The and of two strands, negated when y; children that are plain ands are taken in.
    /// </summary>
    private static StrandMerger.Strand Join(StrandMerger.Strand x, StrandMerger.Strand y, bool polarity) {
	System.Collections.ArrayList children = new System.Collections.ArrayList();
	StrandMerger.Strand[] parts = new StrandMerger.Strand[] { x, y };
	for (int i = 0; i < parts.Length; i++) {
	    if (parts[i].Children != null && !parts[i].Polarity) {
		children.AddRange(parts[i].Children);
	    } else {
		children.Add(parts[i]);
	    }
	}
	return new StrandMerger.Strand((StrandMerger.Strand[])children.ToArray(typeof(StrandMerger.Strand)), polarity);
    }
    /// <summary>
    /// BuildLeaf and BuildGroup read their flag the other way round in sequence mode.
    /// </summary>
    private static bool Encode(bool negate) {
	return StrandMerger.isSequence ? !negate : negate;
    }
    /// <summary>
    /// The condition of strand x, negated when y (in the encoding of Encode). last is 1 for the last
    /// child of a group.
    /// </summary>
    private static DataType BuildStrand(StrandMerger.Strand x, bool y, bool @as, int last) {
	bool negate = StrandMerger.Encode(y) != x.Polarity;
	if (x.Children == null) {
	    return StrandMerger.BuildLeaf(x.Leaf, StrandMerger.Encode(negate), @as);
	}
	return StrandMerger.BuildGroup(x.Children, StrandMerger.Encode(negate), @as);
    }
}
