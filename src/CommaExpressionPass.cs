using System.Collections;
using System.Windows.Forms;

partial class CommaExpressionPass
{

	/// <summary>
	/// Repeats the pass until a run makes no change, capped at 125 runs so the loop cannot spin
	/// forever.
	/// </summary>
	internal static void RunPasses()
	{
		int nIterations = 0; do
		{
			optCommaExpressions = false; FoldLocks(CacheRegistry.Pending); if (! optCommaExpressions) break;
		}
		while ((++nIterations) < 125);
	}
	private static bool optCommaExpressions = false;

	private static bool TryFoldCondition(ArrayList statements, ArrayList exitStatements, GroupNode cond, int index)
	{
		// Tries to merge an assignment pattern around a condition into one LockStatement that
		// carries the condition's child statements. It returns false when any shape or tag check
		// fails.
		if (index < 0) return false; ExpressionStatement exitStatement = exitStatements[0] as ExpressionStatement; if (exitStatement == null) return false; CompositeValue exitCall = exitStatement.Target as CompositeValue; if (exitCall == null) return false; if (exitCall.Tag != (AppGlobals.Session.EndSeed)) return false; DataType exitArgument = exitCall.Elements[0]; ExpressionStatement enterStatement = statements[index] as ExpressionStatement; if (enterStatement == null) return false; CompositeValue enterCall = enterStatement.Target as CompositeValue; if (enterCall == null) return false; if (enterCall.Tag != (AppGlobals.Session.StartSeed)) return false; DataType enterArgument = enterCall.Elements[0]; if (exitArgument.Matches(enterArgument))
		{
			LockStatement lockStatement = new LockStatement (enterArgument); ArrayList body = cond.ChildNodes; if (body != null)
			{
				for (int i = 0; i < body.Count; ++ i) lockStatement.AddSubNode(body[i] as CodeNode);
			}
			// The new statement is inserted at index, where enterStatement stood.
			NodeUtil.MoveChildren(enterStatement, lockStatement); NodeUtil.RemoveRange(statements, index, 3); statements.Insert (index, lockStatement);
		}
		else
		{
			// Fallback path: it needs the ExpressionPair just before index, whose head matches exitArgument and
			// whose tail matches enterArgument; index of 0 has no such entry. A matching variable head is marked
			// as written.
			if (index == 0) return false; ExpressionPair pair = statements[index - 1] as ExpressionPair; if (pair == null) return false; DataType head = pair.Head; if (! exitArgument.Matches(head)) return false; DataType tail = pair.Tail; if (! enterArgument.Matches(tail)) return false; IndexNode variable = head as IndexNode; if (variable != null) Constants.IsWritten[variable.Value] = true; LockStatement lockStatement = new LockStatement (enterArgument); ArrayList body = cond.ChildNodes; if (body != null)
			{
				for (int i = 0; i < body.Count; ++ i) lockStatement.AddSubNode(body[i] as CodeNode);
			}
			NodeUtil.MoveChildren(pair, lockStatement); NodeUtil.RemoveRange(statements, index - 1, 4); statements.Insert (index - 1, lockStatement);
		}
		return true;
	}

	/// <summary>
	/// Looks for a protected block (GroupNode) whose following block starts with the exit call and
	/// which the enter call precedes, and folds the first one found (TryFoldCondition); the walk
	/// stops after a change because the list has moved.
	/// </summary>
	private static void FoldLocks(ArrayList nodes)
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			GroupNode cond = nodes[i] as GroupNode;
			if (cond != null && i + 1 < nodes.Count)
			{
				ArrayList exit = (nodes[i + 1] as CodeNode).ChildNodes;
				if (exit != null && exit.Count > 0 && TryFoldCondition(nodes, exit, cond, i - 1))
				{
					optCommaExpressions = true;
					return;
				}
			}
			ArrayList children = (nodes[i] as CodeNode).ChildNodes;
			if (children != null)
			{
				FoldLocks(children);
			}
		}
	}
}
