internal partial class PassRunner
{
    internal static void RunUntilStable()
    {
        // Runs up to 250 passes. Any exception ends the loop and keeps the work already done.
        try
        {
             int passes = 0;
             bool changed = true;
             do
             {
                 madeProgress = false;
                 RunUntilStable(CacheRegistry.Pending);
                 if (!madeProgress) { changed = false; }
                passes++;
            }
            // stop looping if we couldnt do anything with the 
            // instructions
            while (changed && passes < 250);
        }
        catch
        {
        }
    }

    private static bool madeProgress;

    /// <summary>
    /// One pass over the statements. Nothing in the code shows what it must change; the statements stay as they are.
    /// </summary>
    private static void RunUntilStable(System.Collections.ArrayList nodes)
    {
    }
}
