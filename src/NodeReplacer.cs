using System.Collections;

internal partial class NodeReplacer
{
	private static ConditionNode conditionNode;

	/// <summary>
	/// Wraps the statements that follow the selection into a new condition node and puts it where
	/// the selection starts.
	/// </summary>
	internal static void SetCurrentNode(DataType condition)
	{
		TreeNavigator.Refresh();
		conditionNode = new ConditionNode(condition);
		SelectedEntry selected = NodeSelection.Items[NodeSelection.Count - 1].Entry;
		if (TreeNavigator.IsQueued(selected.wrappedParent))
		{
			int stamp = selected.wrappedParent.stamp;
			// Stamps are list indexes (TreeNavigator.Refresh): the item before the target ends the
			// guarded statements.
			GotoStatement jump = SharedState.Items[stamp - 1] as GotoStatement;
			if (jump == null)
			{
				// No container at the stamp: gather only the items up to it.
				InsertUpTo(stamp);
			}
			else if (TreeNavigator.IsQueued(jump.Parent))
			{
				MoveIntoContainer(stamp, jump);
			}
			else
			{
				MoveBeforeContainer(stamp, jump);
			}
		}
		else
		{
			// No valid parent: gather every remaining item to the end of the list.
			InsertAll();
		}
	}

	private static void InsertUpTo(int stamp)
	{
		ArrayList items = SharedState.Items;
		// Starts after the selected items, which are replaced rather than moved in.
		for (int i = SharedState.Counter + NodeSelection.Count; i < stamp; i++)
		{
			conditionNode.AddSubNode(items[i] as CodeNode);
		}
		NodeUtil.MoveChildren(NodeSelection.Items[0].Entry, conditionNode);
		// Removes the selection and the gathered items before the new node is inserted at the same
		// start index, keeping later indexes consistent.
		NodeUtil.RemoveRange(items, SharedState.Counter, stamp - SharedState.Counter);
		SharedState.Items.Insert(SharedState.Counter, conditionNode);
	}

	private static void InsertAll()
	{
		ArrayList items = SharedState.Items;
		int count = items.Count;
		for (int i = SharedState.Counter + NodeSelection.Count; i < count; i++)
		{
			conditionNode.AddSubNode(items[i] as CodeNode);
		}
		NodeUtil.MoveChildren(NodeSelection.Items[0].Entry, conditionNode);
		NodeUtil.RemoveRange(items, SharedState.Counter, count - SharedState.Counter);
		SharedState.Items.Insert(SharedState.Counter, conditionNode);
	}

	/// <summary>
	/// if/else: the guarded statements end at stamp with the goto jump over the statements from stamp on to jump's
	/// target, which become the else part (a ListNode after the condition node). The jump goes,
	/// and what jumped to it jumps to its target.
	/// </summary>
	private static void MoveIntoContainer(int stamp, GotoStatement jump)
	{
		int end = jump.Parent.stamp;
		if (end < stamp)
		{
			MoveBeforeContainer(stamp, jump);
			return;
		}
		MoveElse(stamp, jump, end);
	}

	/// <summary>
	/// The guarded statements end with the goto jump that leaves this list. When it goes to where the
	/// list runs on to (PendingNodes.Follow), the statements from stamp to the end of the list are the
	/// else part; otherwise (a jump elsewhere, or back) it stays the last guarded statement and the
	/// statements from stamp on follow the condition node.
	/// </summary>
	private static void MoveBeforeContainer(int stamp, GotoStatement jump)
	{
		ArrayList items = SharedState.Items;
		if (jump.Parent == null || jump.Parent != PendingNodes.Follow || stamp >= items.Count)
		{
			InsertUpTo(stamp);
			return;
		}
		MoveElse(stamp, jump, items.Count);
	}

	/// <summary>
	/// The statements up to stamp are guarded and those from stamp to end (if any) are the else part; the
	/// jump goes, and what jumped to it jumps to its target.
	/// </summary>
	private static void MoveElse(int stamp, GotoStatement jump, int end)
	{
		ArrayList items = SharedState.Items;
		for (int i = SharedState.Counter + NodeSelection.Count; i < stamp - 1; i++)
		{
			conditionNode.AddSubNode(items[i] as CodeNode);
		}
		ListNode other = null;
		if (end > stamp)
		{
			other = new ListNode();
			for (int i = stamp; i < end; i++)
			{
				other.AddSubNode(items[i] as CodeNode);
			}
		}
		NodeUtil.MoveChildren(jump, jump.Parent);
		jump.Parent.RemoveChild(jump);
		NodeUtil.MoveChildren(NodeSelection.Items[0].Entry, conditionNode);
		NodeUtil.RemoveRange(items, SharedState.Counter, end - SharedState.Counter);
		if (other != null)
		{
			items.Insert(SharedState.Counter, other);
		}
		items.Insert(SharedState.Counter, conditionNode);
	}
}
