using System;

/// <summary>
/// Replaces each reference to the last pending BoxNode with a new BoxNode carrying its Operand,
/// until the target has no children left.
/// </summary>
internal class NodeRewriter
{
	static BoxNode target;

	/// <summary>
	/// Thrown only to unwind the recursion once the target's children become null.
	/// </summary>
	class RewriteAbortException : Exception
	{
	}

	internal static void Rewrite()
	{
		target = CacheRegistry.Pending[CacheRegistry.Pending.Count - 1] as BoxNode;
		if( target != null && target.children != null)
		{
			try
			{
				Rewrite(CacheRegistry.Pending);
			}
			catch (RewriteAbortException)
			{
			}

		}
	}

	static void Rewrite(System.Collections.ArrayList x)
	{
		BoxNode nop;
		for (int i = 0; i < x.Count; i++)
		{
			CodeNode a = x[i] as CodeNode;

			Container2 b = a as Container2;
			if (b != null && !b.isEmpty && b.inner == target)
			{
				target.RemoveChild(b);

				nop = new BoxNode(target.Operand);
				NodeUtil.MoveChildren(a, nop);
				x[i] = nop;

				if (target.children == null)
					throw new RewriteAbortException();
			}
			else
			{
				ReferenceNode2 c = a as ReferenceNode2;
				if (c != null && c.Child == target)
				{
					target.RemoveChild(c);

					nop = new BoxNode(target.Operand);
					NodeUtil.MoveChildren(a, nop);
					x[i] = nop;

					if (target.children == null)
						throw new RewriteAbortException();
				}
			}

			// Recurses into the children of the original node a, even after it has been swapped
			// out of x.
			System.Collections.ArrayList f = a.ChildNodes;
			if (f != null)
				Rewrite(f);
		}

	}

}
