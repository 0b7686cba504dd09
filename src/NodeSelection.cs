/// <summary>
/// Stack of selected entries in a static array that starts at 50 slots. Count is the number in use.
/// Reset only sets Count to zero.
/// </summary>
internal class NodeSelection
{
    static NodeSelection()
    {
        NodeSelection.Items = new _268[50];
        NodeSelection.capacity = 50;
    }

    internal static int Count;
    internal static _268[] Items;
    private static int capacity;
    internal static void Reset()
    {
        NodeSelection.Count = 0;
    }

    /// <summary>
    /// Grows by doubling when Count reaches capacity, copying the Count - 1 earlier entries. The
    /// top slot gets x and its wrappedParent.
    /// </summary>
    internal static void Push(SelectedEntry x)
    {
        NodeSelection.Count++;
        if (NodeSelection.Count >= NodeSelection.capacity)
        {
            NodeSelection.capacity = NodeSelection.capacity * 2;
            _268[] y = NodeSelection.Items;
            NodeSelection.Items = new _268[NodeSelection.capacity];
            for (int @as = 0; @as < NodeSelection.Count - 1; @as++)
            {
                NodeSelection.Items[@as] = y[@as];
            }
        }
        int by = NodeSelection.Count - 1;
        NodeSelection.Items[by].Entry = x;
        NodeSelection.Items[by].Next = x.wrappedParent;
    }

    internal static void PushWithInfo(SelectedEntry x, _237 y, int @as)
    {
        NodeSelection.Push(x);
        int by = NodeSelection.Count - 1;
        NodeSelection.Items[by].LinkKind = y;
        NodeSelection.Items[by].NextIndex = @as;
    }
}
