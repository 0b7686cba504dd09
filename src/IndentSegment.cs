internal class IndentSegment : IEmitItem
{
	private string text;

	/// <summary>
	/// Builds x levels of indent, tabs or TabSpace spaces each depending on the display option.
	/// </summary>
	internal IndentSegment(int x)
	{
		if (DisplayOptions.IndentWithTabs)
		{
			text = new string('\t', x);
		}
		else
		{
			text = new string(' ', x * DisplayOptions.TabSpace);
		}
	}

	internal override int Length
	{
		get
		{
			return text.Length;
		}
	}

	public override string ToString()
	{
		return text;
	}
}
