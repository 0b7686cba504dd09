internal class ValidationHelper
{
	/// <summary>
	/// Entries without flag 8192 are handed to the node factory.
	/// </summary>
	private static void Validate(EntryTable.EntryRecord entry)
	{
		if (!entry.HasFlag8192())
		{
			NodeFactory._1(entry);
		}
	}
}
