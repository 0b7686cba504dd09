using System;
using System.Collections;

/// <summary>
/// Lays out one text line as runs clipped to the visible column range, reusing run objects between
/// renders.
/// </summary>
internal class VisualLine
{
	internal int RunCount;

	private TextBuilderList line;

	private int column;

	private int firstColumn;

	private int lastColumn;

	private int usedRuns;

	private float charWidth;

	internal VisualRun this[int x]
	{
		get
		{
			return runs[x] as VisualRun;
		}
		set
		{
			runs[x] = value;
		}
	}

	internal int this[VisualRun x]
	{
		get
		{
			return runs.IndexOf(x);
		}
	}

	internal void AddRun(VisualRun x)
	{
		runs.Add(x);
	}

	internal void Layout(TextBuilderList x, int y, int a, float b)
	{
		// A null line becomes one padding run spanning the whole visible width.
		if (x == null)
		{
			usedRuns = 0;
			VisualRun run = NextRun();
			run.InitializeSegment(0, 0, IndentInstruction.GetIndent(a), RunStyle.Padding);
			RunCount = 1;
			return;
		}
		line = x;
		charWidth = b;
		column = 0;
		firstColumn = y;
		lastColumn = y + a - 1;
		usedRuns = 0;
		for (int i = 0; i < x.Count(); i++)
		{
			// Items that start past the right edge are skipped; runs stay in column order.
			if (column > lastColumn)
			{
				RunCount = usedRuns;
				return;
			}
			IEmitItem item = x.GetItem(i);
			AddSegment(item);
			column += item.Length;
		}
		// Pads the rest of the row, for example lastColumn 49 and column 30 give a 20-cell padding
		// run.
		if (column <= lastColumn)
		{
			VisualRun padding = NextRun();
			padding.InitializeSegment(CurrentX(), column, IndentInstruction.GetIndent(lastColumn - column + 1), RunStyle.Padding);
		}
		RunCount = usedRuns;
	}

	private int CurrentX()
	{
		return (int)Math.Ceiling((double)((column - firstColumn) * charWidth));
	}

	private VisualRun NextRun()
	{
		VisualRun run;
		if (runs.Count > usedRuns)
		{
			run = runs[usedRuns] as VisualRun;
		}
		else
		{
			run = new VisualRun();
			AddRun(run);
		}
		usedRuns++;
		return run;
	}

	/// <summary>
	/// Clips one item to the visible columns. An item that ends left of the first column gets no
	/// run; one that begins left of it is cut at the front and drawn at X 0.
	/// </summary>
	private void AddSegment(IEmitItem x)
	{
		int num = column + x.Length - 1;
		if (num >= firstColumn)
		{
			VisualRun run = NextRun();
			if (column >= firstColumn)
			{
				if (num <= lastColumn)
				{
					run.InitializeSegment(CurrentX(), column, x, RunStyle.Normal);
				}
				else
				{
					run.InitializeSegmentText(CurrentX(), column, x, x.ToString().Substring(0, lastColumn - column + 1), RunStyle.Normal);
				}
				return;
			}
			string text = x.ToString();
			int num2 = firstColumn - column;
			if (num <= lastColumn)
			{
				run.InitializeSegmentText(0, column, x, text.Substring(num2, text.Length - num2), RunStyle.Normal);
			}
			else
			{
				run.InitializeSegmentText(0, column, x, text.Substring(num2, lastColumn - column + 1 - num2), RunStyle.Normal);
			}
		}
	}

	internal VisualRun FindRunAt(int x)
	{
		for (int i = 0; i < RunCount; i++)
		{
			VisualRun run = runs[i] as VisualRun;
			// Matches on the full item length, so a clipped run still covers all its columns.
			if (x < run.StartColumn + run.segment.Length)
			{
				return run;
			}
		}
		// Thrown when the column lies past every run of the row.
		throw new LayoutException();
	}

	private ArrayList runs = new ArrayList();

	public VisualLine()
	{
	}
}
