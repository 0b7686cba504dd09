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

	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	private static void Run(System.Collections.ArrayList nodes)
	{
	}
}
