internal class ParentLinker {
    // Test if node is bounded by scope
    private static void LinkInScope(Config scope, CodeNode node, CodeNode parent) {
	int stamp = node.stamp;
	// Nothing is done if the node's stamp is inside the scope's range.
	if (scope.Low <= stamp && stamp <= scope.High) {
	    return;
	}
	ParentLinker.LinkUp(node, parent, NodeWalker.queueCount - 1, scope);
    }
    // Find an enclosing producer of node that can point to parent
    private static void LinkToEnclosing(CodeNode node, CodeNode parent) {
	// Some constituers have no parents so only handle those that do
	if (NodeWalker.queueCount > 1) {
	    Config scope = NodeWalker.GetQueuedType(NodeWalker.queueCount - 2);
	    int stamp = node.stamp;
	    if (scope.Low <= stamp && stamp <= scope.High) {
		return;
	    }
	    ParentLinker.LinkUp(node, parent, NodeWalker.queueCount - 2, scope);
	}
    }
    // Point node and parents to parent
    private static void LinkUp(CodeNode node, CodeNode parent, int level, Config scope) {
	// No more levels to go up
	if (level == 0) {
	    NodeUtil.MoveNode(node, parent, scope.Node);
	    return;
	}
	// Setting current node?
	if (NodeWalker.GetCursorPosition(level) > 0) {
	    NodeUtil.MoveNode(node, parent, scope.Node);
	    return;
	}
	// Look at next node up
	Config above = NodeWalker.GetQueuedType(level - 1);
	// Make sure node above is recorded
	int stamp = node.stamp;
	// A High of -1 marks a level with no recorded range, so the climb continues past it.
	if (above.High != -1 && stamp >= above.Low && stamp <= above.High) {
	    NodeUtil.MoveNode(node, parent, above.Node);
	    return;
	}
	ParentLinker.LinkUp(node, parent, level - 1, above);
    }
}
