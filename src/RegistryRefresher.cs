internal partial class RegistryRefresher
{
    private static bool changed;

    /// <summary>
    /// Repeats passes over Pending until a pass leaves changed false. It does not stop if every
    /// pass keeps setting changed.
    /// </summary>
    internal static void RunUntilStable()
    {
        bool repeat = true;

        do
        {
            changed = false;
            Flatten(CacheRegistry.Pending);

            if (!changed)
            {
                repeat = false;
            }
        } while (repeat);
    }

    /// <summary>
    /// Puts the statements of each plain scope list (ListNode, StackTracker) in place of the list,
    /// in every statement list of the tree.
    /// </summary>
    private static void Flatten(System.Collections.ArrayList nodes)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            ListNode list = nodes[i] as ListNode;
            if (list != null)
            {
                nodes.RemoveAt(i);
                if (list.ChildNodes != null)
                {
                    nodes.InsertRange(i, list.ChildNodes);
                }
                changed = true;
                i--;
                continue;
            }
            System.Collections.ArrayList children = (nodes[i] as CodeNode).ChildNodes;
            if (children != null)
            {
                Flatten(children);
            }
        }
    }
}
