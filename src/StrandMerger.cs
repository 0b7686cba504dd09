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
	internal Strand(SelectedEntry entry, SelectionStackEntry info) {
	    this.Leaf = entry;
	    this.Info = info;
	}
	// Construct an internal node
	internal Strand(StrandMerger.Strand[] children, bool polarity) {
	    this.Children = children;
	    this.Polarity = polarity;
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
    internal static DataType BuildOr(bool whenTaken) {
	// All three mode flags are reset before each build because they are static and would otherwise
	// carry over from the previous call.
	StrandMerger.isSequence = false;
	StrandMerger.isParallel = false;
	StrandMerger.isAll = false;
	return StrandMerger.Build(whenTaken);
    }
    // Sequence statement
    internal static DataType BuildSequence(bool whenTaken) {
	StrandMerger.isSequence = true;
	StrandMerger.isParallel = false;
	StrandMerger.isAll = false;
	return StrandMerger.Build(whenTaken);
    }
    // Parallel statement
    internal static DataType BuildParallel(bool whenTaken) {
	StrandMerger.isSequence = false;
	StrandMerger.isParallel = true;
	StrandMerger.isAll = false;
	return StrandMerger.Build(whenTaken);
    }
    // All statement
    internal static DataType BuildAll(bool whenTaken) {
	StrandMerger.isSequence = false;
	StrandMerger.isParallel = false;
	StrandMerger.isAll = true;
	return StrandMerger.Build(whenTaken);
    }
    // Test if strand is not on its own joint list
    private static bool IsNotJoined(StrandMerger.Strand strand) {
	// Only the strands after strand are scanned; strand itself is not checked as its own target.
	for (StrandMerger.Strand joint = strand.NextJoint; joint != null; joint = joint.NextJoint) {
	    if (joint.Target == strand) {
		return false;
	    }
	}
	return true;
    }
    // Put the first count strands from head on array strands
    private static void CopyStrands(StrandMerger.Strand head, StrandMerger.Strand[] strands, int count) {
	StrandMerger.Strand strand = head;
	for (int i = 0; i < count; i++) {
	    strands[i] = strand;
	    strand = strand.NextStrand;
	}
    }
    private static DataType BuildGroup(StrandMerger.Strand[] children, bool negate, bool @as) {
	DataType[] parts = new DataType[children.Length];
	// The last child is built with a final argument of 1 and all the others with 0, so it gets
	// different handling. An empty array would make this index -1.
	int last = children.Length - 1;
	int i = 0;
	for (;
	     i < last; i = i + 1) {
	    parts[i] = StrandMerger.BuildStrand(children[i], negate, @as, 0);
	}
	parts[last] = StrandMerger.BuildStrand(children[last], negate, @as, 1);
	if (StrandMerger.isSequence) {
	    SeparatorKind sequenceKind;
	    // Sequence mode uses LogicalOr when negate is false and LogicalAnd when negate is true. Other modes use the
	    // reverse.
	    if (!negate) {
		sequenceKind = SeparatorKind.LogicalOr;
	    } else {
		sequenceKind = SeparatorKind.LogicalAnd;
	    }
	    return new LogicalChainExpression(sequenceKind, parts);
	}
	SeparatorKind kind;
	if (!negate) {
	    kind = SeparatorKind.LogicalAnd;
	} else {
	    kind = SeparatorKind.LogicalOr;
	}
	return new LogicalChainExpression(kind, parts);
    }
    // Replace leaf strand with activities
    private static DataType BuildLeaf(SelectedEntry entry, bool negate, bool @as) {
	if (StrandMerger.isSequence) {
	    // In sequence mode both flags follow !negate. Otherwise the second flag follows negate.
	    TreeNavigator.Navigate(entry, !negate, !negate);
	} else {
	    TreeNavigator.Navigate(entry, !negate, negate);
	}
	return entry.innerExpression;
    }
    // Repeatedly remove deadlocks
    private static void RemoveDeadlocks() {
	int passes = 0;
	bool repeat = true;
	// Each pass merges at most one child and then rescans from the root. The loop stops at 200
	// passes even if changes keep happening.
	do {
	    StrandMerger.changed = false;
	    StrandMerger.FindDeadlock(StrandMerger.root);
	    if (!StrandMerger.changed) {
		repeat = false;
	    }
	    passes++;
	} while (repeat && passes < 200);
    }
    // Find an s-s p-p deadlock
    private static void FindDeadlock(StrandMerger.Strand node) {
	if (node.Children == null) {
	    return;
	}
	StrandMerger.Strand[] children = node.Children;
	bool polarity = node.Polarity;
	for (int i = 0; i < children.Length; i++) {
	    StrandMerger.Strand child = children[i];
	    if (child.Children != null) {
		// A child with the same polarity as its parent is flattened into the parent. The merge
		// replaces the array being walked, so scanning stops here.
		if (child.Polarity == polarity) {
		    StrandMerger.MergeChild(node, i);
		    StrandMerger.changed = true;
		    return;
		}
		StrandMerger.FindDeadlock(child);
	    }
	}
    }
    // Merge the child at childIndex into node, to eliminate a deadlock
    private static void MergeChild(StrandMerger.Strand node, int childIndex) {
	StrandMerger.Strand[] children = node.Children;
	StrandMerger.Strand child = children[childIndex];
	StrandMerger.Strand[] grandchildren = child.Children;
	// Example: four children where child 1 has three children gives 4+3-1 = 6 slots, with the
	// grandchildren placed at 1..3.
	StrandMerger.Strand[] merged = new StrandMerger.Strand[children.Length + grandchildren.Length - 1];
	for (int i = 0; i < childIndex; i++) {
	    merged[i] = children[i];
	}
	for (int j = 0; j < grandchildren.Length; j++) {
	    merged[childIndex + j] = grandchildren[j];
	}
	for (int j = 0; j < children.Length - childIndex - 1; j++) {
	    merged[childIndex + grandchildren.Length + j] = children[childIndex + 1 + j];
	}
	node.Children = merged;
    }
    // Store the removable joints on the scratch pad
    private static void StoreJoints() {
	StrandMerger.StoreLastJoint(StrandMerger.root.Children);
    }
    private static void StoreLastJoint(StrandMerger.Strand[] children) {
	// Only the last child is followed at each level, down to a single leaf. An empty Children
	// array would fail here.
	StrandMerger.Strand lastChild = children[children.Length - 1];
	if (lastChild.Children != null) {
	    StrandMerger.StoreLastJoint(lastChild.Children);
	} else {
	    TreeNavigator.Navigate(lastChild.Leaf, true, false);
	}
    }
    // Jump target of a strand that falls through past the selection.
    private static object fallThrough = new object();
    /// <summary>
    /// Joins the selected jumps (NodeSelection, linked by SelectionOrder) into one condition. Two
    /// neighbouring strands are joined while the second is reached only from the first: when both
    /// jump to the same place the join jumps when either does (or); when the first jumps just past
    /// the second the join jumps when the first does not and the second does (and). A strand is a
    /// leaf (an entry) or an and of its children, negated by its Polarity. whenTaken asks for the condition
    /// of the final jump being taken; otherwise of falling through past the selection. Null when
    /// the jumps do not make one condition; nothing is marked then.
    /// </summary>
    private static DataType Build(bool whenTaken) {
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
	return StrandMerger.BuildStrand(StrandMerger.root, StrandMerger.Encode(!whenTaken), false, 1);
    }
    private static StrandMerger.Strand Negate(StrandMerger.Strand strand) {
	strand.Polarity = !strand.Polarity;
	return strand;
    }
    /// <summary>
    /// The and of first and second, negated when polarity is true; children that are plain ands are taken in.
    /// </summary>
    private static StrandMerger.Strand Join(StrandMerger.Strand first, StrandMerger.Strand second, bool polarity) {
	System.Collections.ArrayList children = new System.Collections.ArrayList();
	StrandMerger.Strand[] parts = new StrandMerger.Strand[] { first, second };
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
    /// The condition of strand, negated when invert (in the encoding of Encode). last is 1 for the last
    /// child of a group.
    /// </summary>
    private static DataType BuildStrand(StrandMerger.Strand strand, bool invert, bool @as, int last) {
	bool negate = StrandMerger.Encode(invert) != strand.Polarity;
	if (strand.Children == null) {
	    return StrandMerger.BuildLeaf(strand.Leaf, StrandMerger.Encode(negate), @as);
	}
	return StrandMerger.BuildGroup(strand.Children, StrandMerger.Encode(negate), @as);
    }
}
