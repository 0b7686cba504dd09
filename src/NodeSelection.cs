/// <summary>
/// Stack of selected entries in a static array that starts at 50 slots. Count is the number in use.
/// Reset only sets Count to zero.
/// </summary>
internal class NodeSelection
{
    static NodeSelection()
    {
        NodeSelection.Items = new SelectionStackEntry[50];
        NodeSelection.capacity = 50;
    }

    internal static int Count;
    internal static SelectionStackEntry[] Items;
    private static int capacity;
    internal static void Reset()
    {
        NodeSelection.Count = 0;
    }

    /// <summary>
    /// Grows by doubling when Count reaches capacity, copying the Count - 1 earlier entries. The
    /// top slot gets entry and its wrappedParent.
    /// </summary>
    internal static void Push(SelectedEntry entry)
    {
        NodeSelection.Count++;
        if (NodeSelection.Count >= NodeSelection.capacity)
        {
            NodeSelection.capacity = NodeSelection.capacity * 2;
            SelectionStackEntry[] old = NodeSelection.Items;
            NodeSelection.Items = new SelectionStackEntry[NodeSelection.capacity];
            for (int i = 0; i < NodeSelection.Count - 1; i++)
            {
                NodeSelection.Items[i] = old[i];
            }
        }
        int top = NodeSelection.Count - 1;
        NodeSelection.Items[top].Entry = entry;
        NodeSelection.Items[top].Next = entry.wrappedParent;
    }

    internal static void PushWithInfo(SelectedEntry entry, SelectionLinkKind linkKind, int nextIndex)
    {
        NodeSelection.Push(entry);
        int top = NodeSelection.Count - 1;
        NodeSelection.Items[top].LinkKind = linkKind;
        NodeSelection.Items[top].NextIndex = nextIndex;
    }
}
