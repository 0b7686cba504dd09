internal class ParentLinker {
    // Test if y is bounded by scope x
    private static void LinkInScope(Config x, CodeNode y, CodeNode @as) {
	int by = y.stamp;
	// Nothing is done if the node's stamp is inside the scope's range.
	if (x.Low <= by && by <= x.High) {
	    return;
	}
	ParentLinker.LinkUp(y, @as, NodeWalker.queueCount - 1, x);
    }
    // Find an enclosing producer of x that can point to y
    private static void LinkToEnclosing(CodeNode x, CodeNode y) {
	// Some constituers have no parents so only handle those that do
	if (NodeWalker.queueCount > 1) {
	    Config @as = NodeWalker.GetQueuedType(NodeWalker.queueCount - 2);
	    int by = x.stamp;
	    if (@as.Low <= by && by <= @as.High) {
		return;
	    }
	    ParentLinker.LinkUp(x, y, NodeWalker.queueCount - 2, @as);
	}
    }
    // Point x and parents to y
    private static void LinkUp(CodeNode x, CodeNode y, int @as, Config by) {
	// No more levels to go up
	if (@as == 0) {
	    NodeUtil.MoveNode(x, y, by.Node);
	    return;
	}
	// Setting current node?
	if (NodeWalker.GetCursorPosition(@as) > 0) {
	    NodeUtil.MoveNode(x, y, by.Node);
	    return;
	}
	// Look at next node up
	Config @do = NodeWalker.GetQueuedType(@as - 1);
	// Make sure node above is recorded
	int @if = x.stamp;
	// A High of -1 marks a level with no recorded range, so the climb continues past it.
	if (@do.High != -1 && @if >= @do.Low && @if <= @do.High) {
	    NodeUtil.MoveNode(x, y, @do.Node);
	    return;
	}
	ParentLinker.LinkUp(x, y, @as - 1, @do);
    }
}
