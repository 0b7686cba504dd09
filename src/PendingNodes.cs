internal partial class PendingNodes
{
    /// <summary>
    /// Starts the recursive Run at the pending root list.
    /// </summary>
    internal static void Run()
    {
        Follow = null;
        Run(CacheRegistry.Pending);
    }

    private static System.Collections.ArrayList pendingList = new System.Collections.ArrayList();

    /// <summary>
    /// The statement that runs after the list being worked on when its last statement is done
    /// (the one after the if statement the list belongs to); null when not known.
    /// </summary>
    internal static CodeNode Follow;

    /// <summary>
    /// Turns each conditional jump forward in the list, with the jumps that follow it into the same
    /// place, into a condition node over the statements it skips (ResultResolver, NodeReplacer),
    /// then does the same in every child list. A jump whose target is not later in the same list
    /// stays as it is.
    /// </summary>
    private static void Run(System.Collections.ArrayList nodes)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            SelectedEntry entry = nodes[i] as SelectedEntry;
            if (entry != null && entry.wrappedParent != null && (Follows(nodes, i, entry.wrappedParent) || (entry.wrappedParent == Follow && Follow != null)))
            {
                // The list is shared through SharedState while the condition is built.
                SharedState.Items = nodes;
                ResultResolver.ResolveOperation(i, entry);
            }
            CodeNode node = nodes[i] as CodeNode;
            System.Collections.ArrayList children = node.ChildNodes;
            if (children != null)
            {
                CodeNode follow = Follow;
                if (node is ConditionNode || node is ListNode || node is CollapsedNode)
                {
                    // The if statement (with its else parts) runs on to the statement after it.
                    int last = i;
                    while (last + 1 < nodes.Count && (nodes[last + 1] is ListNode || nodes[last + 1] is CollapsedNode))
                    {
                        last++;
                    }
                    Follow = last + 1 < nodes.Count ? nodes[last + 1] as CodeNode : follow;
                }
                else
                {
                    Follow = null;
                }
                Run(children);
                Follow = follow;
            }
        }
    }

    private static bool Follows(System.Collections.ArrayList nodes, int index, CodeNode target)
    {
        for (int i = index + 1; i < nodes.Count; i++)
        {
            if (nodes[i] == target)
            {
                return true;
            }
        }
        return false;
    }
}
