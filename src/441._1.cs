internal partial class SingleRunner
{
    internal static void RunSingle()
    {
        RunSingle(CacheRegistry.Pending, 1);
    }
}
