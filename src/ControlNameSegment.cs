/// <summary>
/// Rename target looked up by position in the resources table; its Offset indexes the shared name
/// store.
/// </summary>
internal class ControlNameSegment : EditableSegment
{
	private FlagRecordCollection.FlagRecord record;

	internal ControlNameSegment(FlagRecordCollection.FlagRecord x)
	{
		record = x;
	}

	internal ControlNameSegment(int x)
	{
		record = ResourceTable.ParamsTable.entries[x] as FlagRecordCollection.FlagRecord;
	}

	internal override int Length
	{
		get
		{
			return AppGlobals.NamePool.GetAt(record.Offset).Length;
		}
	}

	protected override void ApplyEdit(string x)
	{
		AppGlobals.NamePool.SetAt(record.Offset, x);
	}

	public override string ToString()
	{
		return AppGlobals.NamePool.GetAt(record.Offset);
	}
}
