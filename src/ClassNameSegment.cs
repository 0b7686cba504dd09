/// <summary>
/// Tree-item name segment that adds nothing to the NamedSegment behavior it inherits.
/// </summary>
internal class ClassNameSegment : NamedSegment
{
	internal ClassNameSegment(TreeItem item)
		: base(item)
	{
	}
}
