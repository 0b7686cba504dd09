/// <summary>
/// Walks the tree rooted in CacheRegistry.Pending depth-first and sets isEmpty on a GotoStatement
/// whose inner is the next sibling in the same list, or on a JumpStatement whose Child is.
/// GroupNumbering reads isEmpty when it decides which nodes get a handleId.
/// </summary>
class LinkMarker
{
    internal static void Mark()
    {
        MarkNodes(CacheRegistry.Pending);
    }

    static private void MarkNodes(System.Collections.ArrayList nodes)
    {
        int last = nodes.Count - 1;
        for (int i = 0; i < nodes.Count; ++i)
        {
            CodeNode node = nodes[i] as CodeNode;
            GotoStatement container;
            JumpStatement reference;
            // Only nodes before the last are tested, which keeps nodes[i + 1] in range: in a list
            // of 3, indices 0 and 1 are checked.
            if (i < last)
            {
                container = node as GotoStatement;
                if ((container != null))
                {
                    // A container whose inner is the very next sibling is flagged empty. References
                    // are flagged the same way through Child.
                    if (container.inner == nodes[i + 1])
                    {
                        container.isEmpty = true;
                    }
                }
                else
                {
                    reference = node as JumpStatement;
                    if ((reference != null) && (reference.Child == nodes[i + 1]))
                    {
                        reference.isEmpty = true;
                    }
                }
            }
            System.Collections.ArrayList children = node.ChildNodes;
            if ((children != null))
            {
                MarkNodes(children);
            }
        }
    }
}
