/// <summary>
/// Type name that renames through the tree item.
/// </summary>
internal class TypeNameSegment : NamedSegment
{
	internal TypeNameSegment(TreeItem x)
		: base(x)
	{
	}
}
