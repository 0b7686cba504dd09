/// <summary>
/// Editable segment over one name-pool entry chosen by index: length and text read that entry, and
/// an applied edit overwrites it.
/// </summary>
internal abstract class IndexedSegment : EditableSegment
{
	protected int itemIndex;

	internal IndexedSegment(int index)
	{
		itemIndex = index;
	}

	internal override int Length
	{
		get
		{
			return AppGlobals.NamePool.GetAt(itemIndex).Length;
		}
	}

	protected override void ApplyEdit(string name)
	{
		AppGlobals.NamePool.SetAt(itemIndex, name);
	}

	public override string ToString()
	{
		return AppGlobals.NamePool.GetAt(itemIndex);
	}
}
