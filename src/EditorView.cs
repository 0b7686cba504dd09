using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Holds the scroll origin, viewport size, text extent and caret position for one code grid, all
/// counted in character cells.
/// </summary>
internal class EditorView
{
	internal int FirstColumn;

	internal int FirstRow;

	internal int VisibleColumns;

	internal int VisibleRows;

	internal int MaxLineWidth;

	internal int LineCount;

	internal int CaretColumn;

	internal int CaretRow;

	private LineRowCollection rows;

	private GridView grid;

	private CodeWriter writer;

	private VScrollBar verticalScroll;

	private HScrollBar horizontalScroll;

	private GridLayout layout;

	private InlineEditor inlineEditor;

	private CaretController caret;

	private KeyboardHandler keyboard;

	internal int ContentWidth
	{
		get
		{
			// MaxLineWidth includes DisplayOptions.MinEditorLength of slack, so this trims two
			// cells from that padded width.
			return MaxLineWidth - 2;
		}
	}

	internal int ContentHeight
	{
		get
		{
			return LineCount - 2;
		}
	}

	/// <summary>
	/// The grid and writer are stored here; scroll bars and helpers are bound later in
	/// BindControls.
	/// </summary>
	internal EditorView(GridView x, CodeWriter y)
	{
		rows = new LineRowCollection(y);
		grid = x;
		writer = y;
		FirstColumn = (FirstRow = 0);
		CaretColumn = (CaretRow = 0);
		// Ensures the text ends with an empty line, so the caret has a row to rest on after the
		// last content (or in a text with no lines); the extent then counts that row.
		if (y.LineCount() == 0 || y.GetLine(y.LineCount() - 1).TotalLength() != 0)
		{
			y.NewLine();
		}
		RecalculateExtent();
	}

	internal void BindControls()
	{
		verticalScroll = grid.VerticalScroll;
		horizontalScroll = grid.HorizontalScroll;
		layout = grid.Layout;
		inlineEditor = grid.Editor;
		caret = grid.Selector;
		keyboard = grid.KeyboardHandler;
	}

	internal VisualLine GetLine(int x)
	{
		return rows[x];
	}

	/// <summary>
	/// MaxLineWidth only grows here, so the horizontal extent never shrinks after a rename shortens
	/// a line.
	/// </summary>
	internal void RecalculateExtent()
	{
		int num = 0;
		for (int i = 0; i < writer.LineCount(); i++)
		{
			int num2 = writer.GetLine(i).TotalLength();
			if (num2 > num)
			{
				num = num2;
			}
		}
		int num3 = num + DisplayOptions.MinEditorLength;
		if (num3 > MaxLineWidth)
		{
			MaxLineWidth = num3;
		}
		LineCount = writer.LineCount();
	}

	internal void Redraw()
	{
		rows.Render(FirstColumn, FirstRow, VisibleColumns, VisibleRows, layout.charWidth);
		// Rendering first, then clamping the caret, so the scroll bars receive the origin the
		// caret was kept inside.
		KeepCaretColumnVisible();
		KeepCaretRowVisible();
		horizontalScroll.Value = FirstColumn;
		verticalScroll.Value = FirstRow;
	}

	internal void OnVerticalScroll()
	{
		// Scrolling is ignored while the inline text box is open, so it stays over the cell being
		// edited.
		if (!inlineEditor.IsEditing)
		{
			FirstRow = verticalScroll.Value;
			KeepCaretRowVisible();
			if (grid.Focused)
			{
				grid.needsRebuild = true;
			}
		}
	}

	internal void OnHorizontalScroll()
	{
		if (!inlineEditor.IsEditing)
		{
			FirstColumn = horizontalScroll.Value;
			KeepCaretColumnVisible();
			if (grid.Focused)
			{
				grid.needsRebuild = true;
			}
		}
	}

	internal void ClampCaret()
	{
		KeepCaretColumnVisible();
		KeepCaretRowVisible();
	}

	/// <summary>
	/// Moves the caret onto the nearest visible column instead of scrolling; for example
	/// FirstColumn 10 and VisibleColumns 40 limit it to columns 10 to 49.
	/// </summary>
	private void KeepCaretColumnVisible()
	{
		if (CaretColumn < FirstColumn)
		{
			CaretColumn = FirstColumn;
			caret.PlaceAtCaret();
		}
		if (CaretColumn >= FirstColumn + VisibleColumns)
		{
			CaretColumn = FirstColumn + VisibleColumns - 1;
			caret.PlaceAtCaret();
		}
	}

	private void KeepCaretRowVisible()
	{
		if (CaretRow < FirstRow)
		{
			CaretRow = FirstRow;
			caret.PlaceAtCaret();
		}
		if (CaretRow >= FirstRow + VisibleRows)
		{
			CaretRow = FirstRow + VisibleRows - 1;
			caret.PlaceAtCaret();
		}
	}

	internal void MoveCaretToPoint(int x, int y, bool flag)
	{
		// The division is integer, so Floor acts on an already truncated value; a point 35 pixels
		// below the header with 16-pixel rows lands on row FirstRow + 2.
		int num = FirstRow + (int)Math.Floor((double)((y - layout.headerRect.Top) / layout.rowHeight));
		if (num >= LineCount)
		{
			CaretColumn = FirstColumn;
			CaretRow = LineCount - 1;
		}
		else
		{
			CaretColumn = FirstColumn + (int)Math.Floor((double)((x - layout.headerRect.Left) / layout.charWidth));
			CaretRow = num;
		}
		ClampCaret();
		// With the flag set, a point above or below the text area also steps the caret by a line,
		// which lets a drag scroll the view.
		if (!flag)
		{
			return;
		}
		if (y < layout.headerRect.Top)
		{
			keyboard.MoveUp();
		}
		if (y >= layout.headerRect.Top + layout.headerRect.Height)
		{
			keyboard.MoveDown();
		}
	}

	internal void GoToRow(int x)
	{
		FirstColumn = (CaretColumn = 0);
		FirstRow = (CaretRow = x);
		// Pulls the origin back so the last page stays full; for example 100 lines and 30 visible
		// rows give FirstRow 70 for any target past 70.
		if (FirstRow + VisibleRows >= LineCount)
		{
			FirstRow = LineCount - VisibleRows;
		}
		// Covers documents shorter than one page, where the subtraction above goes negative.
		if (FirstRow < 0)
		{
			FirstRow = 0;
		}
		grid.InvalidateAll();
		caret.PlaceAtCaret();
		grid.Focus();
	}

	internal Rectangle GetCellRectangle(int x, int y)
	{
		return new Rectangle((int)Math.Ceiling((double)((x - FirstColumn) * layout.charWidth)), (y - FirstRow) * layout.rowHeight, (int)Math.Ceiling((double)layout.charWidth), layout.rowHeight);
	}

	internal VisualRun GetCaretRun()
	{
		return rows.GetRunAt(CaretColumn, CaretRow - FirstRow);
	}

	internal int CaretLineLength()
	{
		TextBuilderList line = writer.GetLine(CaretRow);
		int num = 0;
		for (int i = 0; i < line.Count(); i++)
		{
			num += line.GetItem(i).Length;
		}
		return num;
	}

	internal int GetLineLength(int x)
	{
		TextBuilderList line = writer.GetLine(x);
		int num = 0;
		for (int i = 0; i < line.Count(); i++)
		{
			num += line.GetItem(i).Length;
		}
		return num;
	}

	internal void WriteTo(StreamWriter x)
	{
		writer.WriteTo(x);
	}

	/// <summary>
	/// Takes start column x, start row y, end column a, end row b; the end column is exclusive. Any
	/// failure, such as a clipboard held by another process, is swallowed.
	/// </summary>
	internal void CopySelectionToClipboard(int x, int y, int a, int b)
	{
		try
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = y; i <= b; i++)
			{
				if (i > y)
				{
					stringBuilder.Append(Environment.NewLine);
				}
				string text = writer.GetLine(i).ToString();
				int length = text.Length;
				// A single-row selection is clipped to the line length, so a selection past the
				// end copies only up to it.
				if (y == b)
				{
					stringBuilder.Append(text.Substring(x, Math.Min(a - x, length - x)));
				}
				else if (i == y)
				{
					if (x < length)
					{
						stringBuilder.Append(text.Substring(x));
					}
				}
				else if (i == b)
				{
					if (a < length)
					{
						stringBuilder.Append(text.Substring(0, a));
					}
					else
					{
						stringBuilder.Append(text);
					}
				}
				else
				{
					stringBuilder.Append(text);
				}
			}
			if (stringBuilder.Length > 0)
			{
				// The second argument keeps the text on the clipboard after this process exits.
				Clipboard.SetDataObject(stringBuilder.ToString(), true);
			}
		}
		catch
		{
		}
	}
}
