internal class ParentLinker {
    // Test if y is bounded by scope x
    private static void LinkInScope(Config x, CodeNode y, CodeNode parent) {
	int stamp = y.stamp;
	// Nothing is done if the node's stamp is inside the scope's range.
	if (x.Low <= stamp && stamp <= x.High) {
	    return;
	}
	ParentLinker.LinkUp(y, parent, NodeWalker.queueCount - 1, x);
    }
    // Find an enclosing producer of x that can point to y
    private static void LinkToEnclosing(CodeNode x, CodeNode y) {
	// Some constituers have no parents so only handle those that do
	if (NodeWalker.queueCount > 1) {
	    Config scope = NodeWalker.GetQueuedType(NodeWalker.queueCount - 2);
	    int stamp = x.stamp;
	    if (scope.Low <= stamp && stamp <= scope.High) {
		return;
	    }
	    ParentLinker.LinkUp(x, y, NodeWalker.queueCount - 2, scope);
	}
    }
    // Point x and parents to y
    private static void LinkUp(CodeNode x, CodeNode y, int level, Config scope) {
	// No more levels to go up
	if (level == 0) {
	    NodeUtil.MoveNode(x, y, scope.Node);
	    return;
	}
	// Setting current node?
	if (NodeWalker.GetCursorPosition(level) > 0) {
	    NodeUtil.MoveNode(x, y, scope.Node);
	    return;
	}
	// Look at next node up
	Config above = NodeWalker.GetQueuedType(level - 1);
	// Make sure node above is recorded
	int stamp = x.stamp;
	// A High of -1 marks a level with no recorded range, so the climb continues past it.
	if (above.High != -1 && stamp >= above.Low && stamp <= above.High) {
	    NodeUtil.MoveNode(x, y, above.Node);
	    return;
	}
	ParentLinker.LinkUp(x, y, level - 1, above);
    }
}
