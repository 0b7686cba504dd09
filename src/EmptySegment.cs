/// <summary>
/// Emitted item of zero length with no text of its own.
/// </summary>
internal class EmptySegment : IEmitItem
{
	internal override int Length
	{
		get
		{
			return 0;
		}
	}

	public EmptySegment()
	{
	}
}
