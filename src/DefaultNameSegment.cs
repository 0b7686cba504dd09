/// <summary>
/// While the pool flag is set, every instance shows the same default text; a rename clears the flag
/// for the whole pool.
/// </summary>
internal class DefaultNameSegment : EditableSegment
{
	private int nameIndex;

	private StringPool pool;

	private static string defaultText;

	private static int defaultLength;

	internal DefaultNameSegment(int x, StringPool y)
	{
		nameIndex = x;
		pool = y;
	}

	internal override int Length
	{
		get
		{
			if (pool.hasDefault)
			{
				return defaultLength;
			}
			return AppGlobals.NamePool.GetAt(nameIndex).Length;
		}
	}

	protected override void ApplyEdit(string x)
	{
		// The old name is looked up before it is overwritten, so renaming by name sees the
		// previous value.
		ControlHelper.SetTextByName(AppGlobals.NamePool.GetAt(nameIndex), x);
		AppGlobals.NamePool.SetAt(nameIndex, x);
		pool.hasDefault = false;
	}

	protected override bool ValidateValue(string x)
	{
		return IdentifierValidator.IsQualifiedName(x);
	}

	public override string ToString()
	{
		if (pool.hasDefault)
		{
			return defaultText;
		}
		return AppGlobals.NamePool.GetAt(nameIndex);
	}

	static DefaultNameSegment()
	{
		defaultText = Strings.DefaultNameText();
		defaultLength = defaultText.Length;
	}
}
