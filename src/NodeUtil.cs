internal class NodeUtil {
    // Temporary buffer
    private static System.Collections.ArrayList scratch=
	new System.Collections.ArrayList();
    internal static uint MakeKey(byte flags, int offset) {
	// Puts flags in the top 8 bits. offset should fit in 24 bits, or it overflows into the flags bits.
	return (uint)((flags << 24) + offset);
    }
    internal static void RemoveRange(System.Collections.ArrayList list, int start, int count) {
	for (int i =0; i < count; i++) {
	    // Removing at the same index each time takes out count consecutive items starting at start.
	    list.RemoveAt(start);
	}
    }
    internal static void RemoveFrom(System.Collections.ArrayList list, int start) {
	for (int count = list.Count - start, i = 0; i < count; i++) {
	    list.RemoveAt(start);
	}
    }
    internal static void MoveNode(CodeNode node, CodeNode oldParent, CodeNode newParent) {
	// The node is detached first, told about its new parent, and then attached.
	oldParent.RemoveChild(node);
	node.OnReplace(oldParent, newParent);
	newParent.AddChild(node);
    }
    internal static void MoveChildren(CodeNode source, CodeNode target) {
	if (source.children != null) {
	    System.Collections.ArrayList children= source.children;
	    // Removal is deferred to a second loop because removing children while iterating over them
	    // would shift the indices.
	    NodeUtil.scratch.Clear();
	    for (int i =0; i <children.Count; i++) {
		CodeNode child = children[i] as CodeNode;
		NodeUtil.scratch.Add(child);
		child.OnReplace(source, target);
		target.AddChild(child);
	    }
	    for (int i =0; i < NodeUtil.scratch.Count;i++) {
		CodeNode child =NodeUtil.scratch[i] as CodeNode;
		source.RemoveChild(child);
	    }
	}
    }
    // If every node in the list is a dead end return true
    internal static bool AllDeadEnds(System.Collections.ArrayList nodes) {
	// A null list counts as all dead ends.
	if (nodes== null) {
	    return true;
	}
	for (int i=0; i< nodes.Count; i++) {
	    CodeNode node = nodes[i] as CodeNode;
	    if (!node.IsDeadEnd) {
		return false;
	    }
	}
	return true;
    }
}
