internal partial class VisualRun
{
	internal int X;

	internal int StartColumn;

	internal IEmitItem segment;

	internal string text;

	internal int Kind;

	internal RunStyle style;

	internal VisualRun()
	{
	}

	/// <summary>
	/// A run with plain text and no backing item uses the shared empty segment, so its length
	/// counts as zero.
	/// </summary>
	internal void InitializeText(int x, int y, string a, int b, RunStyle c)
	{
		X = x;
		StartColumn = y;
		segment = emptySegment;
		text = a;
		Kind = b;
		style = c;
	}

	internal void InitializeSegment(int x, int y, IEmitItem a, RunStyle b)
	{
		X = x;
		StartColumn = y;
		segment = a;
		text = a.ToString();
		Kind = a.SegmentKind;
		style = b;
	}

	internal void InitializeSegmentText(int x, int y, IEmitItem a, string b, RunStyle c)
	{
		X = x;
		StartColumn = y;
		segment = a;
		text = b;
		Kind = a.SegmentKind;
		style = c;
	}

	private static EmptySegment emptySegment = new EmptySegment();
}
