internal partial class SingleRunner
{
    internal static void RunSingle()
    {
        RunSingle(CacheRegistry.Pending, 1);
    }

    private static void RunSingle(System.Collections.ArrayList nodes, int level)
    {
        throw new System.NotImplementedException();
    }
}
