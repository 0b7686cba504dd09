internal class NodeUtil {
    // Temporary buffer
    private static System.Collections.ArrayList scratch=
	new System.Collections.ArrayList();
    internal static uint MakeKey(byte x, int y) {
	// Puts x in the top 8 bits. y should fit in 24 bits, or it overflows into the x bits.
	return (uint)((x << 24) + y);
    }
    internal static void RemoveRange(System.Collections.ArrayList x, int y, int count) {
	for (int i =0; i < count; i++) {
	    // Removing at the same index each time takes out count consecutive items starting at y.
	    x.RemoveAt(y);
	}
    }
    internal static void RemoveFrom(System.Collections.ArrayList x, int y) {
	for (int count = x.Count - y, i = 0; i < count; i++) {
	    x.RemoveAt(y);
	}
    }
    internal static void MoveNode(CodeNode node, CodeNode oldParent, CodeNode newParent) {
	// The node is detached first, told about its new parent, and then attached.
	oldParent.RemoveChild(node);
	node.OnReplace(oldParent, newParent);
	newParent.AddChild(node);
    }
    internal static void MoveChildren(CodeNode x, CodeNode y) {
	if (x.children != null) {
	    System.Collections.ArrayList children= x.children;
	    // Removal is deferred to a second loop because removing children while iterating over them
	    // would shift the indices.
	    NodeUtil.scratch.Clear();
	    for (int i =0; i <children.Count; i++) {
		CodeNode child = children[i] as CodeNode;
		NodeUtil.scratch.Add(child);
		child.OnReplace(x, y);
		y.AddChild(child);
	    }
	    for (int i =0; i < NodeUtil.scratch.Count;i++) {
		CodeNode child =NodeUtil.scratch[i] as CodeNode;
		x.RemoveChild(child);
	    }
	}
    }
    // If every node in the list is a dead end return true
    internal static bool AllDeadEnds(System.Collections.ArrayList x) {
	// A null list counts as all dead ends.
	if (x== null) {
	    return true;
	}
	for (int y=0; y< x.Count; y++) {
	    CodeNode node = x[y] as CodeNode;
	    if (!node.IsDeadEnd) {
		return false;
	    }
	}
	return true;
    }
}
