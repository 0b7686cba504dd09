internal partial class StabilizationPass
{
    /// <summary>
    /// Set by InvertEmptyIf when it rewrites a node; RunUntilStable clears it before each pass.
    /// </summary>
    private static bool changed;
    internal static void RunUntilStable()
    {
        int passes = 0;
        bool repeat = true;
        do
        {
            StabilizationPass.changed = false;
            // Each pass makes at most one rewrite, because InvertEmptyIf returns after the first
            // one. The loop repeats until a pass changes nothing or 125 passes have run.
            StabilizationPass.InvertEmptyIf(CacheRegistry.Pending, false);
            if (!StabilizationPass.changed)
            {
                repeat = false;
            }
            passes++;
        }
        while (repeat && passes < 125);
    }

    /// <summary>
    /// if (c) { } else { S } becomes if (!c) { S }: a condition node whose statements are all
    /// left out, followed by its else part. nested: a list below the pending one.
    /// </summary>
    private static void InvertEmptyIf(System.Collections.ArrayList nodes, bool nested)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            ConditionNode condition = nodes[i] as ConditionNode;
            // The else part is the ListNode directly after the condition in the same list; the
            // last node has none.
            ListNode other = i + 1 < nodes.Count ? nodes[i + 1] as ListNode : null;
            if (condition != null && other != null && NodeUtil.AllDeadEnds(condition.ChildNodes))
            {
                ConditionNode replacement = new ConditionNode(TreeNavigator.Negate(condition.condition, true));
                System.Collections.ArrayList children = other.ChildNodes;
                for (int j = 0; children != null && j < children.Count; j++)
                {
                    replacement.AddSubNode(children[j] as CodeNode);
                }
                NodeUtil.MoveChildren(condition, replacement);
                nodes[i] = replacement;
                // The else node is removed once its children have been added to the replacement.
                nodes.RemoveAt(i + 1);
                StabilizationPass.changed = true;
                return;
            }
            // Every node here must be a CodeNode, because the cast would give null and the
            // ChildNodes read would then throw.
            System.Collections.ArrayList list = (nodes[i] as CodeNode).ChildNodes;
            if (list != null)
            {
                InvertEmptyIf(list, true);
            }
        }
    }
}
