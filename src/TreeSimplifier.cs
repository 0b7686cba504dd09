/*
 * Rewrites the pending statement tree, turning list nodes that hold a condition into
 * CollapsedNodes. Optimize repeats Simplify until a pass leaves changed false, or until 100 passes
 * have run.
 */
using System.Collections;
internal class TreeSimplifier
{
	private static bool changed;
	internal static void Optimize()
	{
		int passes = 0;
		bool again = true;
		while (true)
		{
			TreeSimplifier.changed = false;
			TreeSimplifier.Simplify(CacheRegistry.Pending);
			if (!TreeSimplifier.changed)
			{
				again = false;
			}
			passes++;
			if (!(again && passes < 100))
			{
				break;
			}
		}
	}
	private static void Simplify(ArrayList nodes)
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			ListNode group = nodes[i] as ListNode;
			if (group != null)
			{
				ArrayList children = group.ChildNodes;
				// For a single ConditionNode child, the list is replaced by a CollapsedNode with
				// that node's condition and body, and its children are simplified at once. This
				// case does not set changed.
				if (children.Count == 1)
				{
					ConditionNode conditionNode = children[0] as ConditionNode;
					if (conditionNode != null)
					{
						CollapsedNode collapsed = new CollapsedNode(conditionNode.condition);
						nodes[i] = collapsed;
						ArrayList body = conditionNode.ChildNodes;
						if (body != null && body.Count > 0)
						{
							int j;
							for (j = 0; j < body.Count; j++)
							{
								collapsed.AddSubNode(body[j] as CodeNode);
							}
							TreeSimplifier.Simplify(collapsed.ChildNodes);
							continue;
						}
						continue;
					}
				}
				else if (children.Count == 2)
				{
					ConditionNode first = children[0] as ConditionNode;
					ListNode rest = children[1] as ListNode;
					if (first != null && rest != null)
					{
						CollapsedNode collapsed = new CollapsedNode(first.condition);
						nodes[i] = collapsed;
						ArrayList body = first.ChildNodes;
						if (body != null && body.Count > 0)
						{
							for (int j = 0; j < body.Count; j++)
							{
								collapsed.AddSubNode(body[j] as CodeNode);
							}
						}
						// For the children ConditionNode then ListNode, the list becomes the
						// CollapsedNode followed by the inner list. The walk stops because nodes
						// has changed, and the next pass handles the inserted list.
						nodes.Insert(i + 1, rest);
						TreeSimplifier.changed = true;
						return;
					}
				}
			}
			ArrayList subNodes = (nodes[i] as CodeNode).ChildNodes;
			if (subNodes != null)
			{
				TreeSimplifier.Simplify(subNodes);
			}
		}
	}
}
