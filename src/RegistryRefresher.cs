internal partial class RegistryRefresher
{
    private static bool changed;

    /// <summary>
    /// Repeats passes over Pending until a pass leaves changed false. It does not stop if every
    /// pass keeps setting changed.
    /// </summary>
    internal static void RunUntilStable()
    {
        bool flag = true;

        do
        {
            changed = false;
            _1(CacheRegistry.Pending);

            if (!changed)
            {
                flag = false;
            }
        } while (flag);
    }

    private static void _1(System.Collections.ArrayList nodes)
    {
        throw new System.NotImplementedException();
    }
}
