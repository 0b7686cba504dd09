/// <summary>
/// Name-pool segment that keeps every behavior of its base unchanged.
/// </summary>
internal class IndexedTextSegment : IndexedSegment
{
	internal IndexedTextSegment(int index)
		: base(index)
	{
	}
}
