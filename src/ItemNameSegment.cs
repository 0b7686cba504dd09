/// <summary>
/// Editable segment for an attribute table entry, given directly or by its index in the shared
/// attributes table; its text is the name-pool entry at the entry's name index, and edits overwrite
/// that entry.
/// </summary>
internal class ItemNameSegment : EditableSegment
{
	private AttributeTable.AttributeEntry entry;

	internal ItemNameSegment(AttributeTable.AttributeEntry attributeEntry)
	{
		entry = attributeEntry;
	}

	internal ItemNameSegment(int index)
	{
		entry = ResourceTable.AttributesTable.entries[index] as AttributeTable.AttributeEntry;
	}

	internal override int Length
	{
		get
		{
			return AppGlobals.NamePool.GetAt(entry.NameIndex).Length;
		}
	}

	protected override void ApplyEdit(string name)
	{
		AppGlobals.NamePool.SetAt(entry.NameIndex, name);
	}

	public override string ToString()
	{
		return AppGlobals.NamePool.GetAt(entry.NameIndex);
	}
}
