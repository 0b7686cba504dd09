internal partial class NodeTreeRunner
{
    /// <summary>
    /// Starts at the pending roots, passing null and false as the start state.
    /// </summary>
    internal static void RunAll()
    {
        RunAll(CacheRegistry.Pending, null, false);
    }

    private static void RunAll(System.Collections.ArrayList nodes, object owner, bool nested)
    {
        throw new System.NotImplementedException();
    }
}
