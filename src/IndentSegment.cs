internal class IndentSegment : IEmitItem
{
	private string text;

	/// <summary>
	/// Builds level levels of indent, tabs or TabSpace spaces each depending on the display option.
	/// </summary>
	internal IndentSegment(int level)
	{
		if (DisplayOptions.IndentWithTabs)
		{
			text = new string('\t', level);
		}
		else
		{
			text = new string(' ', level * DisplayOptions.TabSpace);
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
