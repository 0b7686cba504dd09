/// <summary>
/// The second way ResultResolver can turn the selected entries into one structure.
/// </summary>
internal class AlternativeResolver
{
	/// <summary>
	/// Builds the condition with the general builder alone, leaving out the decoder's table; -1
	/// once the condition node is in place, else the selection count.
	/// </summary>
	internal static int Resolve()
	{
		DataType condition = StrandMerger.BuildOr(false);
		if (condition == null)
		{
			return NodeSelection.Count;
		}
		NodeReplacer.SetCurrentNode(condition);
		return -1;
	}
}
