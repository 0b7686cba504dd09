internal partial class StabilizationPass
{
    private static bool changed;
    /// <summary>
    /// Repeats the pass until one pass leaves changed false, up to 125 passes. Reaching the cap
    /// ends the loop without any signal.
    /// </summary>
    internal static void RunUntilStable()
    {
        int x = 0;
        bool y = true;
        do
        {
            StabilizationPass.changed = false;
            StabilizationPass._1(CacheRegistry.Pending, false);
            if (!StabilizationPass.changed)
            {
                y = false;
            }
            x++;
        }
        while (y && x < 125);
    }

    private static void _1(System.Collections.ArrayList nodes, bool nested)
    {
        throw new System.NotImplementedException();
    }
}
