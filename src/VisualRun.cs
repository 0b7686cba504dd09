internal partial class VisualRun
{
	/// <summary>
	/// Pixel offset of the run from the left of the visible area.
	/// </summary>
	internal int X;

	/// <summary>
	/// Text column where the run's item starts, which can lie left of the visible area for a
	/// clipped item.
	/// </summary>
	internal int StartColumn;

	internal IEmitItem segment;

	/// <summary>
	/// Text to draw, which may be a trimmed part of the item's text.
	/// </summary>
	internal string text;

	internal int Kind;

	internal RunStyle style;

	internal VisualRun()
	{
	}

	internal void InitializeText(int x, int column, string runText, int kind, RunStyle runStyle)
	{
		X = x;
		StartColumn = column;
		// Plain text runs share one zero-length item, so FindRunAt's length check treats them as
		// zero wide.
		segment = emptySegment;
		text = runText;
		Kind = kind;
		style = runStyle;
	}

	internal void InitializeSegment(int x, int column, IEmitItem item, RunStyle runStyle)
	{
		X = x;
		StartColumn = column;
		segment = item;
		text = item.ToString();
		Kind = item.SegmentKind;
		style = runStyle;
	}

	internal void InitializeSegmentText(int x, int column, IEmitItem item, string runText, RunStyle runStyle)
	{
		X = x;
		StartColumn = column;
		segment = item;
		text = runText;
		Kind = item.SegmentKind;
		style = runStyle;
	}

	private static EmptySegment emptySegment = new EmptySegment();
}
