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

  private static void RunPass(System.Collections.ArrayList nodes)
  {
    throw new System.NotImplementedException();
  }
}
