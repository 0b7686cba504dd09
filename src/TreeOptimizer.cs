partial class TreeOptimizer
{
    private static bool changed;
    /// <summary>
    /// Repeats merge passes until nothing changes, with a cap of 25 passes.
    /// </summary>
    internal static void OptimizeRepeatedly()
    {
        int passes = 0;
        bool again = true;
        do
        {
            changed = false;
            Optimize(CacheRegistry.Pending);
            if (!changed)
            {
                again = false;
            }
            passes++;
        } while (again && passes < 25);
    }
    /// <summary>
    /// Merges a run of assignments to locals, starting at the first ExpressionPair, into one
    /// ArrayValueNode, then returns after that single change.
    /// </summary>
    private static void Optimize(System.Collections.ArrayList nodes)
    {
        // The last node is never a candidate because a run needs at least two entries.
        for (int i = 0; i < nodes.Count - 1; i++)
        {
            ExpressionPair assign = nodes[i] as ExpressionPair;
            if (assign != null)
            {
                LocalRefNode target = assign.Head as LocalRefNode;
                if (target != null)
                {
                    CollectRun(target, assign.Tail, nodes, i);
                    // targets and collectedValues are shared static lists that CollectRun is
                    // expected to refill on every call.
                    int count = targets.Count;
                    if (count > 1)
                    {
                        ushort[] indices = new ushort[count];
                        DataType[] values = new DataType[count];
                        for (int k = 0; k < count; k++)
                        {
                            LocalRefNode local = targets[k] as LocalRefNode;
                            indices[k] = local.Index;
                            values[k] = collectedValues[k] as DataType;
                        }
                        ArrayValueNode replacement = new ArrayValueNode(target.Token, target.Width, target.Flags, indices, values);
                        NodeUtil.RemoveRange(nodes, i, count);
                        nodes.Insert(i, replacement);
                        changed = true;
                        return;
                    }
                }
            }
        }
        // Child lists are handled only when no merge happened at this level in the current pass.
        for (int i = 0; i < nodes.Count; i++)
        {
            System.Collections.ArrayList children = (nodes[i] as CodeNode).ChildNodes;
            if (children != null)
            {
                Optimize(children);
            }
        }
    }
    private static System.Collections.ArrayList targets = new System.Collections.ArrayList();
    private static System.Collections.ArrayList collectedValues = new System.Collections.ArrayList();

    /// <summary>
    /// Collects the run of assignments that starts at index: each one's target must be a local of
    /// the same kind (Token, Width and Flags) as the first. A statement that a jump leads to (one
    /// with incoming links) ends the run, since merging it would lose its label.
    /// </summary>
    private static void CollectRun(LocalRefNode first, object value, System.Collections.ArrayList nodes, int index)
    {
        targets.Clear();
        collectedValues.Clear();
        targets.Add(first);
        collectedValues.Add(value);
        for (int i = index + 1; i < nodes.Count; i++)
        {
            ExpressionPair assign = nodes[i] as ExpressionPair;
            if (assign == null || assign.children != null)
            {
                break;
            }
            LocalRefNode target = assign.Head as LocalRefNode;
            if (target == null || target.Token != first.Token || target.Width != first.Width || target.Flags != first.Flags)
            {
                break;
            }
            targets.Add(target);
            collectedValues.Add(assign.Tail);
        }
    }
}
