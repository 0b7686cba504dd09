/// <summary>
/// Rename target looked up by position in the tags table; the name is held in the shared name
/// store.
/// </summary>
internal class ItemNameSegment : EditableSegment
{
	private AttributeTable.AttributeEntry entry;

	internal ItemNameSegment(AttributeTable.AttributeEntry x)
	{
		entry = x;
	}

	internal ItemNameSegment(int x)
	{
		entry = ResourceTable.AttributesTable.entries[x] as AttributeTable.AttributeEntry;
	}

	internal override int Length
	{
		get
		{
			return AppGlobals.NamePool.GetAt(entry.NameIndex).Length;
		}
	}

	protected override void ApplyEdit(string x)
	{
		AppGlobals.NamePool.SetAt(entry.NameIndex, x);
	}

	public override string ToString()
	{
		return AppGlobals.NamePool.GetAt(entry.NameIndex);
	}
}
