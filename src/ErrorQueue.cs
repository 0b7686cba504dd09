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

	private static void Initialize(ArrayList nodes)
	{
		throw new System.NotImplementedException();
	}
}
