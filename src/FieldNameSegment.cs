/// <summary>
/// Field name that renames through the tree item.
/// </summary>
internal class FieldNameSegment : NamedSegment
{
	internal FieldNameSegment(TreeItem x)
		: base(x)
	{
	}
}
