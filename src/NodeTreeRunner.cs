internal partial class NodeTreeRunner
{
    /// <summary>
    /// Starts at the pending roots, passing null and false as the start state.
    /// </summary>
    internal static void RunAll()
    {
        RunAll(CacheRegistry.Pending, null, false);
    }

    /// <summary>
    /// A jump to the statement that runs next anyway is left out (marked empty): the next one in
    /// the list or, after a list's last statement, owner, the statement that follows the list.
    /// Lists inside an if or else run on to what follows the whole if statement; other lists (loop
    /// bodies, try blocks, handlers, switch sections) to nothing known here. nested: inside a list of
    /// an if statement.
    /// </summary>
    private static void RunAll(System.Collections.ArrayList nodes, object owner, bool nested)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            CodeNode node = nodes[i] as CodeNode;
            // An if followed by its else parts runs on to the statement after the last of them.
            int last = i;
            while (last + 1 < nodes.Count && (nodes[last + 1] is ListNode || nodes[last + 1] is CollapsedNode) && (node is ConditionNode || node is CollapsedNode))
            {
                last++;
            }
            object next = last + 1 < nodes.Count ? nodes[last + 1] : owner;
            GotoStatement jump = node as GotoStatement;
            if (jump != null && !jump.isEmpty && jump.inner == next && i == last)
            {
                jump.isEmpty = true;
            }
            System.Collections.ArrayList children = node.ChildNodes;
            if (children != null)
            {
                bool branch = node is ConditionNode || node is CollapsedNode || node is ListNode;
                RunAll(children, branch ? next : null, branch);
            }
        }
    }
}
