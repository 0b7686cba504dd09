internal partial class Passes
{
	private static int passCount;
	/// <summary>
	/// Runs the passes over the pending cache list.
	/// </summary>
	internal static void Run()
	{
		Passes.Run(CacheRegistry.Pending);
	}

	private static void Run(System.Collections.ArrayList nodes)
	{
		throw new System.NotImplementedException();
	}
}
