/// <summary>
/// Tree-item name segment that keeps its inherited behavior unchanged.
/// </summary>
internal class MethodNameSegment : NamedSegment
{
	internal MethodNameSegment(TreeItem item)
		: base(item)
	{
	}
}
