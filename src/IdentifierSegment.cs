/// <summary>
/// Name-pool segment whose editability is fixed at construction; it validates dotted identifiers,
/// and applying an edit updates the control found by the old name before storing the new one.
/// </summary>
internal class IdentifierSegment : IndexedSegment
{
	private bool editable;

	internal IdentifierSegment(int index, bool isEditable)
		: base(index)
	{
		editable = isEditable;
	}

	internal override bool IsEditable
	{
		get
		{
			return editable;
		}
	}

	protected override void ApplyEdit(string name)
	{
		ControlHelper.SetTextByName(AppGlobals.NamePool.GetAt(itemIndex), name);
		AppGlobals.NamePool.SetAt(itemIndex, name);
	}

	protected override bool ValidateValue(string name)
	{
		return IdentifierValidator.IsQualifiedName(name);
	}
}
