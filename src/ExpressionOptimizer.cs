/*
 * Merges runs of consecutive OwnerNode entries in CacheRegistry.Pending, and in their nested child
 * lists, into single ChainNode entries. Optimize repeats passes until one changes nothing,
 * stopping after 25 passes at most. The static changed flag reports a merge back from the
 * recursive Collapse, and CollectChain refills the static chain list for each candidate, so this
 * state is shared by every call.
 */
using System.Collections;

internal partial class ExpressionOptimizer
{
    private static bool changed;
    private static ArrayList chain = new ArrayList();

    internal static void Optimize()
    {
        int pass = 0;
        bool again = true;
        do
        {
            changed = false;
            Collapse(CacheRegistry.Pending);
            if (!changed)
                again = false;
            pass++;
        } while (again && pass < 25);
    }

    private static void Collapse(ArrayList nodes)
    {
        // Stops one short of the end, since a run needs at least two nodes.
        for (int index = 0; index < nodes.Count - 1; index++)
        {
            var owner = nodes[index] as OwnerNode;
            if (owner == null)
                continue;

            var indexNode = owner.Child as IndexNode;
            if (indexNode == null)
                continue;

            CollectChain(indexNode, owner, nodes, index);
            int count = chain.Count;
            if (count > 1)
            {
                var items = new DataType[count];
                for (int i = 0; i < count; i++)
                {
                    items[i] = chain[i] as DataType;
                }
                // E.g. three same-token declarations at 4, 5 and 6 become one ChainNode at 4. The
                // return leaves the rest of this list for the next pass, since its indices have
                // shifted, so each list gets at most one merge per pass.
                var merged = new ChainNode(items, owner.Token);
                NodeUtil.RemoveRange(nodes, index, count);
                nodes.Insert(index, merged);
                changed = true;
                return;
            }
        }

        // Nested lists are visited only when this list had no merge in this pass.
        for (int i = 0; i < nodes.Count; i++)
        {
            ArrayList children = (nodes[i] as CodeNode).ChildNodes;
            if (children != null)
                Collapse(children);
        }
    }

    /// <summary>
    /// Collects the variables of the run of declarations that starts at index: each one must
    /// declare a variable (IndexNode) of the same type as the owner. A declaration that a jump
    /// leads to ends the run.
    /// </summary>
    private static void CollectChain(IndexNode first, OwnerNode owner, ArrayList nodes, int index)
    {
        chain.Clear();
        chain.Add(first);
        for (int i = index + 1; i < nodes.Count; i++)
        {
            OwnerNode next = nodes[i] as OwnerNode;
            if (next == null || next.children != null || next.Token != owner.Token)
            {
                break;
            }
            IndexNode variable = next.Child as IndexNode;
            if (variable == null)
            {
                break;
            }
            chain.Add(variable);
        }
    }
}
