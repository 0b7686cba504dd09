/// <summary>
/// Stack of selected entries in a static array that starts at 50 slots. depth is the number in use.
/// Reset only sets depth to zero.
/// </summary>
internal class NodeSelection
{
    static NodeSelection()
    {
        NodeSelection.entries = new _268[50];
        NodeSelection.capacity = 50;
    }

    internal static int depth;
    private static _268[] entries;
    private static int capacity;
    internal static void Reset()
    {
        NodeSelection.depth = 0;
    }

    /// <summary>
    /// Grows by doubling when depth reaches capacity, copying the depth - 1 earlier entries. The
    /// top slot gets x and its wrappedParent.
    /// </summary>
    internal static void Push(SelectedEntry x)
    {
        NodeSelection.depth++;
        if (NodeSelection.depth >= NodeSelection.capacity)
        {
            NodeSelection.capacity = NodeSelection.capacity * 2;
            _268[] y = NodeSelection.entries;
            NodeSelection.entries = new _268[NodeSelection.capacity];
            for (int @as = 0; @as < NodeSelection.depth - 1; @as++)
            {
                NodeSelection.entries[@as] = y[@as];
            }
        }
        int by = NodeSelection.depth - 1;
        NodeSelection.entries[by]._1 = x;
        NodeSelection.entries[by].ahx = x.wrappedParent;
    }

    internal static void PushWithInfo(SelectedEntry x, _237 y, int @as)
    {
        NodeSelection.Push(x);
        int by = NodeSelection.depth - 1;
        NodeSelection.entries[by].ahz = y;
        NodeSelection.entries[by].ahy = @as;
    }
}
