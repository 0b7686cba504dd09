/// <summary>
/// Item whose length is fixed at 1, with its text taken from the separator string resource.
/// </summary>
internal class Separator : IEmitItem
{
	internal override int Length
	{
		get
		{
			return 1;
		}
	}

	public override string ToString()
	{
		return text;
	}

	private string text = Strings.SeparatorText();

	public Separator()
	{
	}
}
