/*
 * Replaces jumps to one BoxNode with new BoxNodes on that node's operand, walking the pending list
 * and every child list depth-first. Each match is removed from the target's children, and its own
 * children move to the replacement.
 */
using System;

internal class NodeRewriter
{
	/// <summary>
	/// Shared by both Rewrite overloads during one run.
	/// </summary>
	static BoxNode target;

	class RewriteAbortException : Exception
	{
	}

	internal static void Rewrite()
	{
		// The target is the last item of CacheRegistry.Pending. Nothing is done unless it is a
		// BoxNode that still has children.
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

	static void Rewrite(System.Collections.ArrayList nodes)
	{
		BoxNode replacement;
		for (int i = 0; i < nodes.Count; i++)
		{
			CodeNode node = nodes[i] as CodeNode;

			GotoStatement jump = node as GotoStatement;
			if (jump != null && !jump.isEmpty && jump.inner == target)
			{
				target.RemoveChild(jump);

				replacement = new BoxNode(target.Operand);
				NodeUtil.MoveChildren(node, replacement);
				nodes[i] = replacement;

				// Once the target has no children left, the exception ends the whole recursive
				// walk at once.
				if (target.children == null)
					throw new RewriteAbortException();
			}
			else
			{
				JumpStatement reference = node as JumpStatement;
				if (reference != null && reference.Child == target)
				{
					target.RemoveChild(reference);

					replacement = new BoxNode(target.Operand);
					NodeUtil.MoveChildren(node, replacement);
					nodes[i] = replacement;

					if (target.children == null)
						throw new RewriteAbortException();
				}
			}

			// Recurses into the children of the original node, even after it has been swapped
			// out of nodes.
			System.Collections.ArrayList children = node.ChildNodes;
			if (children != null)
				Rewrite(children);
		}

	}

}
