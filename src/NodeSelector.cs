/// <summary>
/// Selects the first selected entry, then passes its inner expression to NodeReplacer.
/// </summary>
internal class NodeSelector
{
	internal static void ShowSelectedNode()
	{
		SelectedEntry entry = NodeSelection.Items[0].Entry;
		TreeNavigator.Select(entry, true);
		NodeReplacer.SetCurrentNode(entry.innerExpression);
	}
}
