/// <summary>
/// Indexed name whose editability is chosen at construction, accepting only dotted identifiers.
/// </summary>
internal class IdentifierSegment : IndexedSegment
{
	private bool editable;

	internal IdentifierSegment(int x, bool y)
		: base(x)
	{
		editable = y;
	}

	internal override bool IsEditable
	{
		get
		{
			return editable;
		}
	}

	protected override void ApplyEdit(string x)
	{
		// Reads the old name before replacing it, so other places holding that name are renamed as
		// well.
		ControlHelper.SetTextByName(AppGlobals.NamePool.GetAt(itemIndex), x);
		AppGlobals.NamePool.SetAt(itemIndex, x);
	}

	protected override bool ValidateValue(string x)
	{
		return IdentifierValidator.IsQualifiedName(x);
	}
}
