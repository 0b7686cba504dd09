/// <summary>
/// Depth-first walk over Config nodes through their SubScopes child lists. It yields leaves,
/// meaning nodes whose SubScopes is null, one per call. The stack is static, so only one walk can
/// run at a time. top is always queueCount - 1.
/// </summary>
internal class NodeWalker
{
    /// <summary>
    /// Per-level cursor, where Position is the child being visited and Limit is the last child
    /// index of the node at the same level.
    /// </summary>
    private static NodeWalker.QueueCursor[] cursors = new NodeWalker.QueueCursor[40];
    private static int capacity = 40;
    /// <summary>
    /// Node at each stack level; nodes and cursors grow together and share one capacity.
    /// </summary>
    internal static Config[] nodes = new Config[40];
    private static int top;
    internal static int queueCount;
    private static Config root;
    private static bool rootPending;
    /// <summary>
    /// level is a stack level. Returns that level's child at its current cursor.
    /// </summary>
    internal static Config GetQueuedType(int level)
    {
        // Every node on the stack has a child list, because PushNode reads its count.
        return NodeWalker.nodes[level].SubScopes[NodeWalker.cursors[level].Position] as Config;
    }

    internal static int GetCursorPosition(int level)
    {
        return NodeWalker.cursors[level].Position;
    }

    private static void PushNode(Config node)
    {
        NodeWalker.queueCount++;
        NodeWalker.top++;
        // Doubles to 80, then 160 and so on, copying the queueCount - 1 levels already in use
        // before the new level is written.
        if (NodeWalker.queueCount >= NodeWalker.capacity)
        {
            NodeWalker.capacity = NodeWalker.capacity * 2;
            Config[] oldNodes = NodeWalker.nodes;
            NodeWalker.QueueCursor[] oldCursors = NodeWalker.cursors;
            NodeWalker.nodes = new Config[NodeWalker.capacity];
            NodeWalker.cursors = new NodeWalker.QueueCursor[NodeWalker.capacity];
            for (int level = 0; level < NodeWalker.queueCount - 1; level++)
            {
                NodeWalker.nodes[level] = oldNodes[level];
                NodeWalker.cursors[level] = oldCursors[level];
            }
        }
        NodeWalker.nodes[NodeWalker.top] = node;
        // Limit is the last valid child index, so a node with 3 children gets 2.
        NodeWalker.cursors[NodeWalker.top].Limit = node.SubScopes.Count - 1;
        NodeWalker.cursors[NodeWalker.top].Position = 0;
    }

    /// <summary>
    /// Must be called before the first Dequeue. It resets the counters but leaves old array slots
    /// as they are.
    /// </summary>
    internal static void SetRoot(Config root)
    {
        NodeWalker.root = root;
        NodeWalker.rootPending = true;
        NodeWalker.queueCount = 0;
        NodeWalker.top = -1;
    }

    internal static Config Dequeue()
    {
        if (NodeWalker.queueCount == 0)
        {
            if (NodeWalker.rootPending)
            {
                NodeWalker.rootPending = false;
                // A root with no child list is itself the only leaf, and it is returned once.
                if (NodeWalker.root.SubScopes == null)
                {
                    return NodeWalker.root;
                }
                NodeWalker.PushNode(NodeWalker.root);
                return NodeWalker.Descend();
            }
            // null marks the end of the walk, and later calls keep returning null until SetRoot is
            // called again.
            return null;
        }
        return NodeWalker.Advance();
    }

    private static Config Descend()
    {
        // Follows the child at the current cursor down to a leaf, pushing each interior node on
        // the way with its cursor at 0.
        Config child = NodeWalker.nodes[NodeWalker.top].SubScopes[NodeWalker.cursors[NodeWalker.top].Position] as Config;
        if (child.SubScopes == null)
        {
            return child;
        }
        NodeWalker.PushNode(child);
        return NodeWalker.Descend();
    }

    private static Config Advance()
    {
        if (NodeWalker.queueCount > 0)
        {
            // Moves to the next sibling at the deepest level. Past Limit, the level is popped and
            // its parent advances, so after a node's last child the walk continues with that
            // node's next sibling.
            int position = NodeWalker.cursors[NodeWalker.top].Position = NodeWalker.cursors[NodeWalker.top].Position + 1;
            if (position > NodeWalker.cursors[NodeWalker.top].Limit)
            {
                NodeWalker.queueCount--;
                NodeWalker.top--;
                return NodeWalker.Advance();
            }
            return NodeWalker.Descend();
        }
        // Empty stack: every level is done.
        return null;
    }

    private struct QueueCursor
    {
        internal int Position;
        internal int Limit;
    }
}
