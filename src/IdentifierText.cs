/// <summary>
/// Identifier token text; kind 4 picks its drawing style.
/// </summary>
internal class IdentifierText : ResourceName
{
	internal IdentifierText(string x)
	{
		text = x;
	}

	internal override int SegmentKind
	{
		get
		{
			return 4;
		}
	}
}
