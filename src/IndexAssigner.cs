/// <summary>
/// Gives each pending node its position as its stamp and copies it into Items, so Items[n].stamp
/// equals n (stamps are 16 bits, so past 65535 they start again at 0).
/// </summary>
class IndexAssigner
{
    internal static void AssignIndices()
    {
        System.Collections.ArrayList pending = CacheRegistry.Pending;
        CacheRegistry.Items = new CodeNode[pending.Count];
        for (int index = 0; index < pending.Count; index++)
        {
            CodeNode node = pending[index] as CodeNode;
            node.stamp = (ushort)index;
            CacheRegistry.Items[index] = node;
        }
    }
}
