class SelectionBuilder
{
    private static DataType result;
    /// <summary>
    /// Wraps every selected entry as one LogicalAnd sequence, marking each entry the same way.
    /// </summary>
    private static void BuildSequence()
    {
        DataType[] parts = new DataType[NodeSelection.Count];
        for (int i = 0; i < NodeSelection.Count; i++)
        {
            TreeNavigator.MarkEntry(NodeSelection.Items[i].Entry, false, true, false);
            parts[i] = NodeSelection.Items[i].Entry.innerExpression;
        }
        result = new LogicalChainExpression(SeparatorKind.LogicalAnd, parts);
    }
    /// <summary>
    /// All but the last entry are marked one way and the last another, then joined as a LogicalOr
    /// sequence.
    /// </summary>
    private static void BuildChain()
    {
        DataType[] parts = new DataType[NodeSelection.Count];
        // Assumes at least one selection; with a count of zero the last-element index would be -1.
        for (int i = 0; i < NodeSelection.Count - 1; i++)
        {
            TreeNavigator.MarkEntry(NodeSelection.Items[i].Entry, true, false, false);
            parts[i] = NodeSelection.Items[i].Entry.innerExpression;
        }
        TreeNavigator.MarkEntry(NodeSelection.Items[NodeSelection.Count - 1].Entry, false, true, false);
        parts[NodeSelection.Count - 1] = NodeSelection.Items[NodeSelection.Count - 1].Entry.innerExpression;
        result = new LogicalChainExpression(SeparatorKind.LogicalOr, parts);
    }
    private static void BuildLinked(CodeNode last)
    {
        LinkEntries(last);
        result = StrandMerger.BuildSequence(true);
    }
    /// <summary>
    /// For each selection, finds a later entry equal to its Next and records that index with kind
    /// 0; otherwise kind 1 when Next is the given last node, else kind 2.
    /// </summary>
    internal static void LinkEntries(CodeNode last)
    {
        for (int i = 0; i < NodeSelection.Count; i++)
        {
            CodeNode next = NodeSelection.Items[i].Next;
            bool unmatched = true;
            // Only later entries are searched, so a link back to an earlier entry is never
            // matched.
            for (int j = i + 1; j < NodeSelection.Count; j++)
            {
                if (next == NodeSelection.Items[j].Entry)
                {
                    NodeSelection.Items[i].NextIndex = j;
                    NodeSelection.Items[i].LinkKind = SelectionLinkKind.From;
                    unmatched = false;
                    break;
                }
            }
            if (unmatched)
            {
                if (next == last)
                {
                    NodeSelection.Items[i].LinkKind = SelectionLinkKind.To;
                }
                else
                {
                    NodeSelection.Items[i].LinkKind = SelectionLinkKind.Nested;
                }
            }
        }
    }

    /// <summary>
    /// The condition of a loop: the count jumps from first on, the last of which jumps back into
    /// the loop, joined into the condition of jumping back. The node after them leaves the loop.
    /// </summary>
    internal static DataType BuildCondition(System.Collections.ArrayList nodes, int first, int count)
    {
        NodeSelection.Reset();
        for (int i = 0; i < count; i++)
        {
            NodeSelection.Push(nodes[first + i] as SelectedEntry);
        }
        if (count == 1)
        {
            TreeNavigator.MarkEntry(NodeSelection.Items[0].Entry, true, false, false);
            return NodeSelection.Items[0].Entry.innerExpression;
        }
        CodeNode last = null;
        if (first + count < nodes.Count)
        {
            last = nodes[first + count] as CodeNode;
        }
        BuildLinked(last);
        return result;
    }
}
