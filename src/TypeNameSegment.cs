/// <summary>
/// Type name that renames through the tree item.
/// </summary>
internal class TypeNameSegment : NamedSegment
{
	internal TypeNameSegment(TreeItem item)
		: base(item)
	{
	}
}
