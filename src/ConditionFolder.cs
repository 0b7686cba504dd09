internal class ConditionFolder {
    // Flag
    private static bool changed;
    // Single child found by the last test
    private static GotoStatement lastChild= null;
    internal static void Run() {
	int passes =0;
	bool repeat =true;
	do {
	    ConditionFolder.changed =false;
	    // Each pass folds at most one pattern and then restarts. The loop stops at 250 passes.
	    ConditionFolder.Fold(CacheRegistry.Pending);
	    if (!ConditionFolder.changed) {
		repeat=false;
	    }
	    passes++;
	}
	while (repeat&&passes < 250);
    }
    private static void Fold(System.Collections.ArrayList nodes) {
	// Count is nodes.Count - 2, so i + 2 is always a valid index when this test passes.
	int count = nodes.Count - 2;
	for (int i=0; i< nodes.Count; i++) {
	    CodeNode section= nodes[i] as CodeNode;
	    if (i < count) {
		ConditionNode conditionNode = section as ConditionNode;
		// A condition whose only child is a GotoStatement targeting node i+2 absorbs the children of
		// the ListNode at i+1.
		if (conditionNode!=null&&ConditionFolder.CanFold(conditionNode, nodes[i + 2])) {
			ListNode elseList = nodes[i + 1] as ListNode;
		    if (elseList!=null) {
			System.Collections.ArrayList elseChildren = elseList.ChildNodes;
			if (elseChildren!=null) {
			    System.Collections.ArrayList children = conditionNode.ChildNodes;
			    if (children!=null) {
				children.Clear();
			    }
			    for (int j=0; j< elseChildren.Count;j++) {
				conditionNode.AddSubNode(elseChildren[j] as CodeNode);
			    }
			    // The list has changed, so this returns at once and lets Run rescan from the
			    // start.
			    nodes.Remove(elseList);
			    conditionNode.condition=ConditionUtil.Merge(conditionNode.condition);
			    // lastChild was set by the CanFold call just made on this node.
			    ConditionFolder.lastChild.inner.RemoveChild(ConditionFolder.lastChild);
			    ConditionFolder.changed=true;
			    return;
			}
		    }
		}
	    }
	    // Recursive search
	    System.Collections.ArrayList childNodes= section.ChildNodes;
	    if (childNodes!=null) {
		ConditionFolder.Fold(childNodes);
	    }
	}
    }
    private static bool CanFold(ConditionNode node, object target) {
	System.Collections.ArrayList list =node.ChildNodes;
	if (list== null) {
	    return false;
	}
	if (list.Count!=1) {
	    return false;
	}
	// Stored in a static field so that Fold can remove it after a successful test.
	ConditionFolder.lastChild=list[0] as GotoStatement;
	if (ConditionFolder.lastChild== null) {
	    return false;
	}
	if (ConditionFolder.lastChild.inner== target) {
	    return true;
	}
	return false;
    }
}
