/*
 * Lays out one visible row of a text line as runs clipped to the visible columns. Runs are pooled:
 * each layout reuses them from the front of the list, and RunCount marks how many are current.
 * Items crossing an edge get trimmed text, and space after the line's end becomes one padding run.
 */
using System;
using System.Collections;

internal class VisualLine
{
	internal int RunCount;

	private TextBuilderList line;

	private int column;

	private int firstColumn;

	private int lastColumn;

	private int usedRuns;

	private float charWidth;

	internal VisualRun this[int index]
	{
		get
		{
			return runs[index] as VisualRun;
		}
		set
		{
			runs[index] = value;
		}
	}

	internal int this[VisualRun run]
	{
		get
		{
			return runs.IndexOf(run);
		}
	}

	internal void AddRun(VisualRun run)
	{
		runs.Add(run);
	}

	internal void Layout(TextBuilderList textLine, int startColumn, int columnCount, float cellWidth)
	{
		if (textLine == null)
		{
			// A missing text line becomes a single padding run at x 0, column 0.
			usedRuns = 0;
			VisualRun run = NextRun();
			run.InitializeSegment(0, 0, IndentInstruction.GetIndent(columnCount), RunStyle.Padding);
			RunCount = 1;
			return;
		}
		line = textLine;
		charWidth = cellWidth;
		column = 0;
		firstColumn = startColumn;
		lastColumn = startColumn + columnCount - 1;
		usedRuns = 0;
		for (int i = 0; i < textLine.Count(); i++)
		{
			// Stops once an item starts past the last visible column; e.g. with columns 10 to 39,
			// an item starting at 40 ends the layout.
			if (column > lastColumn)
			{
				RunCount = usedRuns;
				return;
			}
			IEmitItem item = textLine.GetItem(i);
			AddSegment(item);
			column += item.Length;
		}
		if (column <= lastColumn)
		{
			VisualRun padding = NextRun();
			padding.InitializeSegment(CurrentX(), column, IndentInstruction.GetIndent(lastColumn - column + 1), RunStyle.Padding);
		}
		RunCount = usedRuns;
	}

	private int CurrentX()
	{
		return (int)Math.Ceiling((column - firstColumn) * charWidth);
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

	private void AddSegment(IEmitItem item)
	{
		// E.g. an item at column 8 of length 5 ends at 12; with first column 10 it is cut by 2,
		// showing its last 3 characters at x 0.
		int itemEnd = column + item.Length - 1;
		if (itemEnd >= firstColumn)
		{
			VisualRun run = NextRun();
			if (column >= firstColumn)
			{
				if (itemEnd <= lastColumn)
				{
					run.InitializeSegment(CurrentX(), column, item, RunStyle.Normal);
				}
				else
				{
					run.InitializeSegmentText(CurrentX(), column, item, item.ToString().Substring(0, lastColumn - column + 1), RunStyle.Normal);
				}
				return;
			}
			string text = item.ToString();
			int cut = firstColumn - column;
			if (itemEnd <= lastColumn)
			{
				run.InitializeSegmentText(0, column, item, text.Substring(cut, text.Length - cut), RunStyle.Normal);
			}
			else
			{
				run.InitializeSegmentText(0, column, item, text.Substring(cut, lastColumn - column + 1 - cut), RunStyle.Normal);
			}
		}
	}

	internal VisualRun FindRunAt(int targetColumn)
	{
		for (int i = 0; i < RunCount; i++)
		{
			VisualRun run = runs[i] as VisualRun;
			// Runs are in column order, so the first run ending past the target holds it; a target
			// past every run throws LayoutException.
			if (targetColumn < run.StartColumn + run.segment.Length)
			{
				return run;
			}
		}
		throw new LayoutException();
	}

	private ArrayList runs = new ArrayList();

	public VisualLine()
	{
	}
}
