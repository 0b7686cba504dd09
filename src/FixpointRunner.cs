internal partial class FixpointRunner
{
  private static bool changed;

  /// <summary>
  /// Repeats RunPass until a pass reports no change, at most 100 passes.
  /// </summary>
  internal static void Run()
  {
    int passes = 0;
    bool again = true;
    do
    {
      FixpointRunner.changed = false;
      FixpointRunner.RunPass(CacheRegistry.Pending);
      if (!FixpointRunner.changed)
        again = false;
      ++passes;
    }
    while (again && passes < 100);
  }

  public FixpointRunner()
  {
  }

  /// <summary>
  /// One pass over the statements. Nothing in the code shows what it must change; the statements stay as they are.
  /// </summary>
  private static void RunPass(System.Collections.ArrayList nodes)
  {
  }
}
