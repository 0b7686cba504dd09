internal partial class SingleRunner
{
    internal static void RunSingle()
    {
        RunSingle(CacheRegistry.Pending, 1);
    }

    /// <summary>
    /// A local set just to be returned (x = value; return x;) returns the value itself. Not
    /// inside a try block (level counts them), where a finally may still read the local.
    /// </summary>
    private static void RunSingle(System.Collections.ArrayList nodes, int level)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            ExpressionPair store = nodes[i] as ExpressionPair;
            BoxNode result = i + 1 < nodes.Count ? nodes[i + 1] as BoxNode : null;
            if (level == 1 && store != null && result != null && result.children == null && store.Head is IndexNode && store.Head.Matches(result.Operand))
            {
                BoxNode replacement = new BoxNode(store.Tail);
                NodeUtil.MoveChildren(store, replacement);
                nodes[i] = replacement;
                nodes.RemoveAt(i + 1);
            }
            CodeNode node = nodes[i] as CodeNode;
            System.Collections.ArrayList children = node.ChildNodes;
            if (children != null)
            {
                RunSingle(children, node is TryBlockNode ? level + 1 : level);
            }
        }
    }
}
