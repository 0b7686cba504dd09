using System.Collections;

internal partial class ErrorQueue
{
	/// <summary>
	/// Passes the pending registry entries to the overload that takes them.
	/// </summary>
	internal static void Initialize()
	{
		Initialize(CacheRegistry.Pending);
	}

	private static ArrayList items = new ArrayList();

	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	private static void Initialize(ArrayList nodes)
	{
	}
}
