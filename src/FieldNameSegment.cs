/// <summary>
/// Tree-item name segment that adds nothing to the behavior it inherits.
/// </summary>
internal class FieldNameSegment : NamedSegment
{
	internal FieldNameSegment(TreeItem item)
		: base(item)
	{
	}
}
