partial class ResultResolver
{
    private static bool useAlternative;
    /// <summary>
    /// Returns -1 when a single selection is shown directly; otherwise the result of whichever
    /// resolver the flag picks.
    /// </summary>
    internal static int ResolveOperation(int counter, CodeNode node)
    {
        SharedState.Counter = counter;
        Prepare(counter, node);
        if (NodeSelection.Count == 1)
        {
            NodeSelector.ShowSelectedNode();
            return -1;
        }
        SelectionOrder.Arrange();
        if (useAlternative)
        {
            return AlternativeResolver.Resolve();
        }
        return ResolveDefault();
    }

    /// <summary>
    /// Selects the run of jumps that begins at node (item counter of SharedState.Items): each jumps
    /// forward in the list, and each after the first is reached only from the jumps before it.
    /// The run is then cut back until its jumps guard the statements after it: every jump but the
    /// last leads past the run, to where the last leads, or to a later jump of the run.
    /// </summary>
    private static void Prepare(int counter, CodeNode node)
    {
        System.Collections.ArrayList items = SharedState.Items;
        for (int i = 0; i < items.Count; i++)
        {
            (items[i] as CodeNode).stamp = (ushort)i;
        }
        NodeSelection.Reset();
        for (int i = counter; i < items.Count; i++)
        {
            SelectedEntry entry = items[i] as SelectedEntry;
            // A jump to the statement after the list (PendingNodes.Follow) leads past all of it.
            bool after = entry != null && entry.wrappedParent != null && entry.wrappedParent == PendingNodes.Follow && !TreeNavigator.IsQueued(entry.wrappedParent);
            if (entry == null || entry.wrappedParent == null || (!after && (!TreeNavigator.IsQueued(entry.wrappedParent) || entry.wrappedParent.stamp <= i)))
            {
                break;
            }
            if (i > counter && !ReachedFromSelection(entry))
            {
                break;
            }
            NodeSelection.Push(entry);
        }
        while (NodeSelection.Count > 1 && !GuardsNext(counter))
        {
            NodeSelection.Count--;
        }
    }

    private static bool ReachedFromSelection(SelectedEntry entry)
    {
        if (entry.children == null)
        {
            return true;
        }
        for (int i = 0; i < entry.children.Count; i++)
        {
            bool found = false;
            for (int j = 0; j < NodeSelection.Count; j++)
            {
                if (NodeSelection.Items[j].Entry == entry.children[i])
                {
                    found = true;
                }
            }
            if (!found)
            {
                return false;
            }
        }
        return true;
    }

    private static bool GuardsNext(int counter)
    {
        int count = NodeSelection.Count;
        CodeNode end = NodeSelection.Items[count - 1].Next;
        object next = counter + count < SharedState.Items.Count ? SharedState.Items[counter + count] : PendingNodes.Follow;
        if (end == next)
        {
            return false;
        }
        for (int i = 0; i < count - 1; i++)
        {
            CodeNode target = NodeSelection.Items[i].Next;
            bool known = target == end || target == next;
            for (int j = i + 1; j < count; j++)
            {
                known = known || target == NodeSelection.Items[j].Entry;
            }
            if (!known)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The decoder's table, then the general builder; a run they cannot join loses its last jump,
    /// which is left for a later condition, down to a single jump.
    /// </summary>
    private static int ResolveDefault()
    {
        while (DataDecoder.NextCode() != -1)
        {
            NodeSelection.Count--;
            if (NodeSelection.Count == 1)
            {
                NodeSelector.ShowSelectedNode();
                break;
            }
            SelectionOrder.Arrange();
        }
        return -1;
    }
}
