/// <summary>
/// Resource name carrying fixed text, reported as segment kind 3.
/// </summary>
internal class OperatorText : ResourceName
{
	internal OperatorText(string value)
	{
		text = value;
	}

	internal override int SegmentKind
	{
		get
		{
			return 3;
		}
	}
}
