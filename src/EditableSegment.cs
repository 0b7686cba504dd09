/// <summary>
/// Base for emitted segments editable in place, reporting editable and segment kind 8 unless a
/// subclass overrides them.
/// </summary>
internal abstract class EditableSegment : IEmitItem
{
	internal override bool IsEditable
	{
		get
		{
			return true;
		}
	}

	internal override int SegmentKind
	{
		get
		{
			return 8;
		}
	}

	protected EditableSegment()
	{
	}
}
