internal partial class PendingNodes
{
    /// <summary>
    /// Starts the recursive Run at the pending root list.
    /// </summary>
    internal static void Run()
    {
        Run(CacheRegistry.Pending);
    }

    private static System.Collections.ArrayList pendingList = new System.Collections.ArrayList();

    private static void Run(System.Collections.ArrayList nodes)
    {
        throw new System.NotImplementedException();
    }
}
