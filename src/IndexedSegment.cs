/// <summary>
/// Editable name stored at a fixed index in the shared name store; length and text are read on
/// every call.
/// </summary>
internal abstract class IndexedSegment : EditableSegment
{
	protected int itemIndex;

	internal IndexedSegment(int x)
	{
		itemIndex = x;
	}

	internal override int Length
	{
		get
		{
			return AppGlobals.NamePool.GetAt(itemIndex).Length;
		}
	}

	protected override void ApplyEdit(string x)
	{
		AppGlobals.NamePool.SetAt(itemIndex, x);
	}

	public override string ToString()
	{
		return AppGlobals.NamePool.GetAt(itemIndex);
	}
}
