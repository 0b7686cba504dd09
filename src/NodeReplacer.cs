using System.Collections;

internal partial class NodeReplacer
{
	private static ConditionNode conditionNode;

	/// <summary>
	/// Wraps the statements that follow the selection into a new condition node and puts it where
	/// the selection starts.
	/// </summary>
	internal static void SetCurrentNode(DataType x)
	{
		TreeNavigator.Refresh();
		conditionNode = new ConditionNode(x);
		SelectedEntry xx = NodeSelection.Items[NodeSelection.Count - 1].Entry;
		if (TreeNavigator.IsQueued(xx.wrappedParent))
		{
			int num = xx.wrappedParent.stamp;
			// The stamp is one-based, so item stamp minus one is its slot in the shared list.
			Container2 x2 = SharedState.Items[num - 1] as Container2;
			if (x2 == null)
			{
				// No container at the stamp: gather only the items up to it.
				InsertUpTo(num);
			}
			else if (TreeNavigator.IsQueued(x2.Parent))
			{
				MoveIntoContainer(num, x2);
			}
			else
			{
				MoveBeforeContainer(num, x2);
			}
		}
		else
		{
			// No valid parent: gather every remaining item to the end of the list.
			InsertAll();
		}
	}

	private static void InsertUpTo(int x)
	{
		ArrayList x2 = SharedState.Items;
		// Starts after the selected items, which are replaced rather than moved in.
		for (int i = SharedState.Counter + NodeSelection.Count; i < x; i++)
		{
			conditionNode.AddSubNode(x2[i] as CodeNode);
		}
		NodeUtil.MoveChildren(NodeSelection.Items[0].Entry, conditionNode);
		// Removes the selection and the gathered items before the new node is inserted at the same
		// start index, keeping later indexes consistent.
		NodeUtil.RemoveRange(x2, SharedState.Counter, x - SharedState.Counter);
		SharedState.Items.Insert(SharedState.Counter, conditionNode);
	}

	private static void InsertAll()
	{
		ArrayList x = SharedState.Items;
		int count = x.Count;
		for (int i = SharedState.Counter + NodeSelection.Count; i < count; i++)
		{
			conditionNode.AddSubNode(x[i] as CodeNode);
		}
		NodeUtil.MoveChildren(NodeSelection.Items[0].Entry, conditionNode);
		NodeUtil.RemoveRange(x, SharedState.Counter, count - SharedState.Counter);
		SharedState.Items.Insert(SharedState.Counter, conditionNode);
	}

	private static void MoveIntoContainer(int x, Container2 y)
	{
		throw new System.NotImplementedException();
	}

	private static void MoveBeforeContainer(int x, Container2 y)
	{
		throw new System.NotImplementedException();
	}
}
