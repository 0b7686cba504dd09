/*
 * Pool of visual rows for the visible part of a CodeWriter's text. Render grows the pool to the
 * visible row count and lays out each row from its matching text line; rows past the text end get
 * no line and become padding. Rows are reused and never removed, so RowCount, not the pool size,
 * tells how many are current.
 */
using System.Collections;

internal class LineRowCollection
{
	private CodeWriter writer;

	internal int RowCount;

	private ArrayList rows = new ArrayList();

	internal LineRowCollection(CodeWriter codeWriter)
	{
		writer = codeWriter;
	}

	internal VisualLine this[int index]
	{
		get
		{
			return rows[index] as VisualLine;
		}
		set
		{
			rows[index] = value;
		}
	}

	internal int this[VisualLine row]
	{
		get
		{
			return rows.IndexOf(row);
		}
	}

	internal void AddRow(VisualLine row)
	{
		rows.Add(row);
	}

	private void EnsureRows(int count)
	{
		if (rows.Count < count)
		{
			for (int i = rows.Count; i < count; i++)
			{
				AddRow(new VisualLine());
			}
		}
	}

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

	internal VisualRun GetRunAt(int column, int rowIndex)
	{
		VisualLine row = rows[rowIndex] as VisualLine;
		return row.FindRunAt(column);
	}
}
