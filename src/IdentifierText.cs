/// <summary>
/// Resource name carrying fixed text, reported as segment kind 4.
/// </summary>
internal class IdentifierText : ResourceName
{
	internal IdentifierText(string value)
	{
		text = value;
	}

	internal override int SegmentKind
	{
		get
		{
			return 4;
		}
	}
}
