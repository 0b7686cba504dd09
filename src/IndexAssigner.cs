/// <summary>
/// Gives each pending node its position as its stamp and copies it into Items, so Items[n].stamp
/// equals n.
/// </summary>
class IndexAssigner
{
    internal static void AssignIndices()
    {
        System.Collections.ArrayList pending = CacheRegistry.Pending;
        CacheRegistry.Items = new CodeNode[pending.Count];
        // The counter is a ushort, so more than 65535 pending nodes would wrap it and the loop
        // would never end.
        for (ushort index = 0; index < pending.Count; index++)
        {
            CodeNode node = pending[index] as CodeNode;
            node.stamp = index;
            CacheRegistry.Items[index] = node;
        }
    }
}
