/// <summary>
/// Empty statement that takes over the dependants of a node that was migrated away or could not be
/// attached. It writes nothing of its own.
/// </summary>
internal class PlaceholderNode : CodeNode
{
	internal PlaceholderNode()
	{
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Placeholder; }
	}
}
