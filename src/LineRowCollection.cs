using System.Collections;

/// <summary>
/// Pool of screen rows reused between renders; rows are added as needed and never removed.
/// </summary>
internal class LineRowCollection
{
	private CodeWriter writer;

	internal int RowCount;

	private ArrayList rows = new ArrayList();

	internal LineRowCollection(CodeWriter x)
	{
		writer = x;
	}

	internal VisualLine this[int x]
	{
		get
		{
			return rows[x] as VisualLine;
		}
		set
		{
			rows[x] = value;
		}
	}

	internal int this[VisualLine x]
	{
		get
		{
			return rows.IndexOf(x);
		}
	}

	internal void AddRow(VisualLine x)
	{
		rows.Add(x);
	}

	private void EnsureRows(int x)
	{
		if (rows.Count < x)
		{
			for (int i = rows.Count; i < x; i++)
			{
				AddRow(new VisualLine());
			}
		}
	}

	/// <summary>
	/// Parameters are first column, first row, visible columns, visible rows and character width.
	/// Rows past the last line receive null, which gives a blank row.
	/// </summary>
	internal void Render(int firstColumn, int firstRow, int visibleColumns, int visibleRows, float charWidth)
	{
		EnsureRows(visibleRows);
		for (int i = 0; i < visibleRows; i++)
		{
			TextBuilderList line = ((firstRow + i < writer.LineCount()) ? writer.GetLine(firstRow + i) : null);
			VisualLine row = rows[i] as VisualLine;
			row.Layout(line, firstColumn, visibleColumns, charWidth);
		}
		RowCount = visibleRows;
	}

	internal VisualRun GetRunAt(int x, int y)
	{
		VisualLine row = rows[y] as VisualLine;
		return row.FindRunAt(x);
	}
}
