/// <summary>
/// Resource name carrying fixed text, reported as segment kind 5.
/// </summary>
internal class LiteralText : ResourceName
{
	internal LiteralText(string value)
	{
		text = value;
	}

	internal override int SegmentKind
	{
		get
		{
			return 5;
		}
	}
}
