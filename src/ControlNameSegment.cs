/// <summary>
/// Editable segment whose text lives in the shared name pool at the offset held by a flag record;
/// length, display and edits all go through that pool entry.
/// </summary>
internal class ControlNameSegment : EditableSegment
{
	private FlagRecordCollection.FlagRecord record;

	internal ControlNameSegment(FlagRecordCollection.FlagRecord flagRecord)
	{
		record = flagRecord;
	}

	internal ControlNameSegment(int index)
	{
		record = ResourceTable.ParamsTable.entries[index] as FlagRecordCollection.FlagRecord;
	}

	internal override int Length
	{
		get
		{
			return AppGlobals.NamePool.GetAt(record.Offset).Length;
		}
	}

	protected override void ApplyEdit(string name)
	{
		AppGlobals.NamePool.SetAt(record.Offset, name);
	}

	public override string ToString()
	{
		return AppGlobals.NamePool.GetAt(record.Offset);
	}
}
