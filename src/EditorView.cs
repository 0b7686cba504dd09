/*
 * Holds the scroll position, visible size, extent and caret of a text grid over a CodeWriter and
 * keeps them consistent with the scroll bars. The constructor ensures a trailing empty line and
 * measures the extent; BindControls must run before redraws, scrolls or caret moves, since those
 * use the grid's scroll bars, layout, inline editor, caret and keyboard handler. Redraw lays out
 * the visible rows, pulls the caret back into view, then copies the first column and row into the
 * scroll bars. Scroll events are ignored while the inline editor is open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal class EditorView
{
	internal int FirstColumn;

	internal int FirstRow;

	internal int VisibleColumns;

	internal int VisibleRows;

	/// <summary>
	/// Only grows: RecalculateExtent raises it for longer lines but leaves it unchanged when lines
	/// get shorter.
	/// </summary>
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

	internal EditorView(GridView gridView, CodeWriter codeWriter)
	{
		rows = new LineRowCollection(codeWriter);
		grid = gridView;
		writer = codeWriter;
		FirstColumn = (FirstRow = 0);
		CaretColumn = (CaretRow = 0);
		// Ensures the text ends with an empty line, so the caret has a row to rest on after the
		// last content (or in a text with no lines); the extent then counts that row.
		if (codeWriter.LineCount() == 0 || codeWriter.GetLine(codeWriter.LineCount() - 1).TotalLength() != 0)
		{
			codeWriter.NewLine();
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

	internal VisualLine GetLine(int row)
	{
		return rows[row];
	}

	internal void RecalculateExtent()
	{
		int longest = 0;
		for (int i = 0; i < writer.LineCount(); i++)
		{
			int length = writer.GetLine(i).TotalLength();
			if (length > longest)
			{
				longest = length;
			}
		}
		// The width is the longest line plus MinEditorLength; e.g. a longest line of 40 and
		// MinEditorLength 20 give 60.
		int width = longest + DisplayOptions.MinEditorLength;
		if (width > MaxLineWidth)
		{
			MaxLineWidth = width;
		}
		LineCount = writer.LineCount();
	}

	internal void Redraw()
	{
		rows.Render(FirstColumn, FirstRow, VisibleColumns, VisibleRows, layout.charWidth);
		KeepCaretColumnVisible();
		KeepCaretRowVisible();
		horizontalScroll.Value = FirstColumn;
		verticalScroll.Value = FirstRow;
	}

	internal void OnVerticalScroll()
	{
		if (!inlineEditor.IsEditing)
		{
			FirstRow = verticalScroll.Value;
			KeepCaretRowVisible();
			if (grid.Focused)
			{
				// Only a focused grid is flagged for rebuild; the caret has already been pulled
				// onto the new rows.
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

	private void KeepCaretColumnVisible()
	{
		// Two separate checks: a caret left of the view moves to the first visible column, one
		// right of it to the last; e.g. FirstColumn 10 and VisibleColumns 30 turn column 45 into
		// 39.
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

	internal void MoveCaretToPoint(int x, int y, bool scrollAtEdges)
	{
		// The division is integer and truncates toward zero, so a point a little above the text
		// area still maps to FirstRow; e.g. y 50, top 10, row height 16 gives FirstRow + 2.
		int row = FirstRow + (int)Math.Floor((double)((y - layout.headerRect.Top) / layout.rowHeight));
		// A point below the last line puts the caret at the first visible column of the last line.
		if (row >= LineCount)
		{
			CaretColumn = FirstColumn;
			CaretRow = LineCount - 1;
		}
		else
		{
			// charWidth is fractional, so the column is floored: x 40, left 5, charWidth 7 gives 5
			// columns past FirstColumn.
			CaretColumn = FirstColumn + (int)Math.Floor((x - layout.headerRect.Left) / layout.charWidth);
			CaretRow = row;
		}
		ClampCaret();
		if (!scrollAtEdges)
		{
			return;
		}
		// Only with scrollAtEdges does a point above or below the text area also run the keyboard
		// handler's up or down move.
		if (y < layout.headerRect.Top)
		{
			keyboard.MoveUp();
		}
		if (y >= layout.headerRect.Top + layout.headerRect.Height)
		{
			keyboard.MoveDown();
		}
	}

	internal void GoToRow(int row)
	{
		FirstColumn = (CaretColumn = 0);
		FirstRow = (CaretRow = row);
		// Keeps the last page full: with 100 lines and 30 visible rows, row 90 gives FirstRow 70
		// while the caret stays on 90; short texts fall back to 0.
		if (FirstRow + VisibleRows >= LineCount)
		{
			FirstRow = LineCount - VisibleRows;
		}
		if (FirstRow < 0)
		{
			FirstRow = 0;
		}
		grid.InvalidateAll();
		caret.PlaceAtCaret();
		grid.Focus();
	}

	internal Rectangle GetCellRectangle(int column, int row)
	{
		// The rectangle is relative to the first visible cell; callers add the header offset
		// themselves.
		return new Rectangle((int)Math.Ceiling((column - FirstColumn) * layout.charWidth), (row - FirstRow) * layout.rowHeight, (int)Math.Ceiling(layout.charWidth), layout.rowHeight);
	}

	internal VisualRun GetCaretRun()
	{
		// The row collection holds only visible rows, so the caret row is turned into a
		// visible-row index.
		return rows.GetRunAt(CaretColumn, CaretRow - FirstRow);
	}

	internal int CaretLineLength()
	{
		TextBuilderList line = writer.GetLine(CaretRow);
		int length = 0;
		for (int i = 0; i < line.Count(); i++)
		{
			length += line.GetItem(i).Length;
		}
		return length;
	}

	internal int GetLineLength(int row)
	{
		TextBuilderList line = writer.GetLine(row);
		int length = 0;
		for (int i = 0; i < line.Count(); i++)
		{
			length += line.GetItem(i).Length;
		}
		return length;
	}

	internal void WriteTo(StreamWriter stream)
	{
		writer.WriteTo(stream);
	}

	/// <summary>
	/// Takes startColumn, startRow, endColumn, endRow; the end column is exclusive. Any
	/// failure, such as a clipboard held by another process, is swallowed.
	/// </summary>
	internal void CopySelectionToClipboard(int startColumn, int startRow, int endColumn, int endRow)
	{
		try
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Rows are joined with Environment.NewLine; the first and last rows are cut at the
			// start and end columns, and middle rows are copied whole.
			for (int i = startRow; i <= endRow; i++)
			{
				if (i > startRow)
				{
					stringBuilder.Append(Environment.NewLine);
				}
				string text = writer.GetLine(i).ToString();
				int length = text.Length;
				if (startRow == endRow)
				{
					// One-row case takes at most endColumn - startColumn characters; e.g. start 2
					// and end 10 on a 6-character line take 4.
					stringBuilder.Append(text.Substring(startColumn, Math.Min(endColumn - startColumn, length - startColumn)));
				}
				else if (i == startRow)
				{
					if (startColumn < length)
					{
						stringBuilder.Append(text.Substring(startColumn));
					}
				}
				else if (i == endRow)
				{
					if (endColumn < length)
					{
						stringBuilder.Append(text.Substring(0, endColumn));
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
				Clipboard.SetDataObject(stringBuilder.ToString(), true);
			}
		}
		catch
		{
		}
	}
}
