internal class ConditionFolder {
    // Flag
    private static bool changed;
    // Single child found by the last test
    private static GotoStatement lastChild= null;
    internal static void Run() {
	int x =0;
	bool y =true;
	do {
	    ConditionFolder.changed =false;
	    // Each pass folds at most one pattern and then restarts. The loop stops at 250 passes.
	    ConditionFolder.Fold(CacheRegistry.Pending);
	    if (!ConditionFolder.changed) {
		y=false;
	    }
	    x++;
	}
	while (y&&x < 250);
    }
    private static void Fold(System.Collections.ArrayList x) {
	// Count is x.Count - 2, so i + 2 is always a valid index when this test passes.
	int count = (x.Count - 1) - 1;
	for (int i=0; i< x.Count; i++) {
	    CodeNode section= x[i] as CodeNode;
	    if (i < count) {
		ConditionNode inMorModel = section as ConditionNode;
		// A condition whose only child is a Container2 targeting node i+2 absorbs the children of
		// the ListNode at i+1.
		if (inMorModel!=null&&ConditionFolder.CanFold(inMorModel, x[i + 2])) {
			ListNode compModel = x[i + 1] as ListNode;
		    if (compModel!=null) {
			System.Collections.ArrayList compList = compModel.ChildNodes;
			if (compList!=null) {
			    System.Collections.ArrayList connModel = inMorModel.ChildNodes;
			    if (connModel!=null) {
				connModel.Clear();
			    }
			    for (int j=0; j< compList.Count;j++) {
				inMorModel.AddSubNode(compList[j] as CodeNode);
			    }
			    // The list has changed, so this returns at once and lets Run rescan from the
			    // start.
			    x.Remove(compModel);
			    inMorModel.condition=ConditionUtil.Merge(inMorModel.condition);
			    // lastChild was set by the CanFold call just made on this node.
			    ConditionFolder.lastChild.inner.RemoveChild((CodeNode)ConditionFolder.lastChild);
			    ConditionFolder.changed=true;
			    return;
			}
		    }
		}
	    }
	    // Recursive search
	    System.Collections.ArrayList y= section.ChildNodes;
	    if (y!=null) {
		ConditionFolder.Fold(y);
	    }
	}
    }
    private static bool CanFold(ConditionNode x, object y) {
	System.Collections.ArrayList list =x.ChildNodes;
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
	if (ConditionFolder.lastChild.inner== y) {
	    return true;
	}
	return false;
    }
}
