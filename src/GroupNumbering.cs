/// <summary>
/// Numbers nodes of the tree rooted in CacheRegistry.Pending. AssignNumbers resets a shared counter
/// and walks the tree depth-first, parents before children, giving the next handleId, starting at
/// 1, to each node whose children list holds a node with isEmpty false. It tests the children field
/// but descends through ChildNodes. ClearNumbers walks the same way and sets every handleId to 0.
/// Because isEmpty decides who gets a number, the result depends on any isEmpty marking done
/// beforehand.
/// </summary>
class GroupNumbering
{
    static private ushort counter;

    internal static void AssignNumbers()
    {
        GroupNumbering.counter = 0;
        AssignNumbers(CacheRegistry.Pending);
    }

    static private void AssignNumbers(System.Collections.ArrayList nodes)
    {
        for (int i = 0; i < nodes.Count; ++i)
        {
            CodeNode node = nodes[i] as CodeNode;
            {
                if ((node.children != null) && HasNonEmptyChild(node.children))
                {
                    ++counter;
                    node.handleId = counter;
                }
            }
            System.Collections.ArrayList children = node.ChildNodes;
            if ((children != null))
            {
                AssignNumbers(children);
            }
        }
    }

    /// <summary>
    /// Returns false both for an empty list and for one where every node has isEmpty set.
    /// </summary>
    static private bool HasNonEmptyChild(System.Collections.ArrayList nodes)
    {
        if (nodes.Count > 0)
        {
            for (int i = 0; i < nodes.Count; ++i)
            {
                CodeNode node = nodes[i] as CodeNode;
                if (!node.isEmpty)
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    internal static void ClearNumbers()
    {
        ClearNumbers(CacheRegistry.Pending);
    }

    static private void ClearNumbers(System.Collections.ArrayList nodes)
    {
        for (int i = 0; i < nodes.Count; ++i)
        {
            CodeNode node = nodes[i] as CodeNode;
            {
                node.handleId = 0;
            }
            System.Collections.ArrayList children = node.ChildNodes;
            if ((children != null))
            {
                ClearNumbers(children);
            }
        }
    }
}
