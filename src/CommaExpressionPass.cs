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

	private static bool TryFoldCondition(ArrayList l1, ArrayList l2, GroupNode cond, int p)
	{
		// Tries to merge an assignment pattern around a condition into one LockStatement that
		// carries the condition's child statements. It returns false when any shape or tag check
		// fails.
		if (p < 0) return false; ExpressionStatement es1 = l2[0] as ExpressionStatement; if (es1 == null) return false; CompositeValue as1 = es1.Target as CompositeValue; if (as1 == null) return false; if (as1.Tag != (AppGlobals.Session.EndSeed)) return false; DataType o1 = as1.Elements[0]; ExpressionStatement es2 = l1[p] as ExpressionStatement; if (es2 == null) return false; CompositeValue as2 = es2.Target as CompositeValue; if (as2 == null) return false; if (as2.Tag != (AppGlobals.Session.StartSeed)) return false; DataType o2 = as2.Elements[0]; if (o1.Matches(o2))
		{
			LockStatement newExprSt = new LockStatement (o2); ArrayList body = cond.ChildNodes; if (body != null)
			{
				for (int i = 0; i < body.Count; ++ i) newExprSt.AddSubNode(body[i] as CodeNode);
			}
			// The new statement is inserted at p, where es2 stood.
			NodeUtil.MoveChildren(es2, newExprSt); NodeUtil.RemoveRange(l1, p, 3); l1.Insert (p, newExprSt);
		}
		else
		{
			// Fallback path: it needs the ExpressionPair just before p, whose head matches o1 and
			// whose tail matches o2; p of 0 has no such entry. A matching variable head is marked
			// as written.
			if (p == 0) return false; ExpressionPair pair = l1[p - 1] as ExpressionPair; if (pair == null) return false; DataType o3 = pair.Head; if (! o1.Matches(o3)) return false; DataType o4 = pair.Tail; if (! o2.Matches(o4)) return false; IndexNode variable = o3 as IndexNode; if (variable != null) Constants.IsWritten[variable.Value] = true; LockStatement newExprSt = new LockStatement (o2); ArrayList body = cond.ChildNodes; if (body != null)
			{
				for (int i = 0; i < body.Count; ++ i) newExprSt.AddSubNode(body[i] as CodeNode);
			}
			NodeUtil.MoveChildren(pair, newExprSt); NodeUtil.RemoveRange(l1, p - 1, 4); l1.Insert (p - 1, newExprSt);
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
