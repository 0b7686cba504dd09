/// <summary>
/// Editable segment over a name-pool entry that shows a fixed default text while the given pool's
/// default flag is set. It validates dotted identifiers; applying an edit updates the control found
/// by the old name, stores the new name and clears the flag, so later reads come from the pool.
/// </summary>
internal class DefaultNameSegment : EditableSegment
{
	private int nameIndex;

	private StringPool pool;

	private static string defaultText;

	private static int defaultLength;

	internal DefaultNameSegment(int index, StringPool stringPool)
	{
		nameIndex = index;
		pool = stringPool;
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

	protected override void ApplyEdit(string name)
	{
		ControlHelper.SetTextByName(AppGlobals.NamePool.GetAt(nameIndex), name);
		AppGlobals.NamePool.SetAt(nameIndex, name);
		pool.hasDefault = false;
	}

	protected override bool ValidateValue(string name)
	{
		return IdentifierValidator.IsQualifiedName(name);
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
