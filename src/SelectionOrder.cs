/// <summary>
/// Puts the entries of NodeSelection in the order the structure builders expect.
/// </summary>
internal class SelectionOrder
{
	/// <summary>
	/// The selection as ResultResolver resolves it: linked as ArrangeAll links it.
	/// </summary>
	internal static void Arrange()
	{
		ArrangeAll();
	}

	/// <summary>
	/// Works out where each selected entry leads (SelectionBuilder.LinkEntries): to a later entry,
	/// to the statement right after the selection, or elsewhere.
	/// </summary>
	internal static void ArrangeAll()
	{
		int next = SharedState.Counter + NodeSelection.Count;
		CodeNode last = null;
		if (next < SharedState.Items.Count)
		{
			last = SharedState.Items[next] as CodeNode;
		}
		SelectionBuilder.LinkEntries(last);
	}
}
