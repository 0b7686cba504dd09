internal class NodeUtil {
    // Temporary buffer
    private static System.Collections.ArrayList scratch=
	new System.Collections.ArrayList();
    internal static uint MakeKey(byte x, int y) {
	// Puts x in the top 8 bits. y should fit in 24 bits, or it overflows into the x bits.
	int @as = x << 24;
	return (uint)(@as + y);
    }
    internal static void RemoveRange(System.Collections.ArrayList x, int y, int @as) {
	for (int by =0; by < @as; by++) {
	    // Removing at the same index each time takes out @as consecutive items starting at y.
	    x.RemoveAt(y);
	}
    }
    internal static void RemoveFrom(System.Collections.ArrayList x, int y) {
	for (int @as = x.Count - y, by = 0; by < @as; by++) {
	    x.RemoveAt(y);
	}
    }
    internal static void MoveNode(CodeNode x, CodeNode y, CodeNode @as) {
	// The node is detached first, told about its new parent, and then attached.
	y.RemoveChild(x);
	x.OnReplace(y, @as);
	@as.AddChild(x);
    }
    internal static void MoveChildren(CodeNode x, CodeNode y) {
	if (x.children != null) {
	    System.Collections.ArrayList @as= x.children;
	    // Removal is deferred to a second loop because removing children while iterating over them
	    // would shift the indices.
	    NodeUtil.scratch.Clear();
	    for (int by =0; by <@as.Count; by++) {
		CodeNode @do = @as[by] as CodeNode;
		NodeUtil.scratch.Add(@do);
		@do.OnReplace(x, y);
		y.AddChild(@do);
	    }
	    for (int @if =0; @if < NodeUtil.scratch.Count;@if++) {
		CodeNode @in =NodeUtil.scratch[@if] as CodeNode;
		x.RemoveChild(@in);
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
	    CodeNode @as = x[y] as CodeNode;
	    if (!@as.IsDeadEnd) {
		return false;
	    }
	}
	return true;
    }
}
