internal partial class CursorNavigator
{
	private GridView grid;

	private CodeWriter writer;

	private CaretController caret;

	private EditorView view;

	private TextBuilderList line;

	private int row;

	private int column;

	internal CursorNavigator(GridView gridView, CodeWriter codeWriter)
	{
		grid = gridView;
		writer = codeWriter;
	}

	internal void Bind()
	{
		caret = grid.Selector;
		view = grid.Model;
	}

	/// <summary>
	/// Steps back over non-word then word characters, crossing to earlier lines as needed, and
	/// stops at row 0 without moving.
	/// </summary>
	internal void MoveToPreviousWord()
	{
		row = view.CaretRow;
		column = view.CaretColumn;
		line = writer.GetLine(row);
		if (!ClampColumn())
		{
			while (!StepBack())
			{
				if (row == 0)
				{
					return;
				}
				row--;
				line = writer.GetLine(row);
				// Starts at the last character of the earlier line; an empty line gives -1.
				column = line.ToString().Length - 1;
			}
		}
		while (!SkipNonWordBackward())
		{
			if (row == 0)
			{
				return;
			}
			row--;
			line = writer.GetLine(row);
			column = line.ToString().Length - 1;
		}
		while (!SkipWordBackward())
		{
			if (row == 0)
			{
				return;
			}
			row--;
			line = writer.GetLine(row);
			column = line.ToString().Length - 1;
		}
		view.CaretColumn = column;
		view.CaretRow = row;
		ScrollUpToCaret();
		caret.PlaceAtCaret();
		grid.InvalidateAll();
	}

	/// <summary>
	/// Skips the rest of the current word, then the gap after it, so the caret lands on the start
	/// of the next word; on the last line it stays put.
	/// </summary>
	internal void MoveToNextWord()
	{
		row = view.CaretRow;
		column = view.CaretColumn;
		line = writer.GetLine(row);
		ClampColumn();
		while (!SkipWordForward())
		{
			if (row == writer.LineCount() - 1)
			{
				return;
			}
			row++;
			column = 0;
			line = writer.GetLine(row);
			ClampColumn();
		}
		while (!SkipNonWordForward())
		{
			if (row == writer.LineCount() - 1)
			{
				return;
			}
			row++;
			column = 0;
			line = writer.GetLine(row);
			ClampColumn();
		}
		view.CaretColumn = column;
		view.CaretRow = row;
		ScrollDownToCaret();
		caret.PlaceAtCaret();
		grid.InvalidateAll();
	}

	private void ScrollUpToCaret()
	{
		if (view.CaretRow < view.FirstRow)
		{
			view.FirstRow = view.CaretRow;
		}
		ScrollToCaretColumn();
	}

	private void ScrollDownToCaret()
	{
		if (view.CaretRow >= view.FirstRow + view.VisibleRows)
		{
			view.FirstRow = view.CaretRow - view.VisibleRows + 1;
		}
		ScrollToCaretColumn();
	}

	private void ScrollToCaretColumn()
	{
		if (view.CaretColumn < view.FirstColumn)
		{
			view.FirstColumn = view.CaretColumn;
			// Scrolling left snaps fully to column 0 when the caret is within one page of it.
			if (view.FirstColumn < view.VisibleColumns)
			{
				view.FirstColumn = 0;
			}
		}
		else if (view.CaretColumn >= view.FirstColumn + view.VisibleColumns)
		{
			// Scrolling right leaves a margin of 10 columns right of the caret.
			view.FirstColumn = view.CaretColumn - view.VisibleColumns + 1 + 10;
		}
	}

	/// <summary>
	/// Pulls the column onto the last character and reports whether it moved; an empty line gives
	/// -1.
	/// </summary>
	private bool ClampColumn()
	{
		int lastIndex = line.ToString().Length - 1;
		if (column > lastIndex)
		{
			column = lastIndex;
			return true;
		}
		return false;
	}

	private CharKind GetCharKind(char c)
	{
		if (IsWordChar(c))
		{
			return CharKind.Word;
		}
		return CharKind.Other;
	}

	/// <summary>
	/// Letters, digits and underscore form words, matching identifier characters.
	/// </summary>
	public bool IsWordChar(char c)
	{
		if (char.IsLetterOrDigit(c))
		{
			return true;
		}
		return c == '_';
	}

	/// <summary>
	/// Steps one character back; false when the column is already before the line start.
	/// </summary>
	private bool StepBack()
	{
		if (column < 0)
		{
			return false;
		}
		column--;
		return true;
	}

	/// <summary>
	/// Moves back over non-word characters; false when it runs off the line start (or the line is
	/// empty), so the caller goes on with the line above.
	/// </summary>
	private bool SkipNonWordBackward()
	{
		string text = line.ToString();
		if (column > text.Length - 1)
		{
			column = text.Length - 1;
		}
		while (column >= 0 && GetCharKind(text[column]) == CharKind.Other)
		{
			column--;
		}
		return column >= 0;
	}

	/// <summary>
	/// Moves back to the first character of the word under the column; words do not cross lines.
	/// </summary>
	private bool SkipWordBackward()
	{
		string text = line.ToString();
		if (column < 0)
		{
			return false;
		}
		while (column > 0 && GetCharKind(text[column - 1]) == CharKind.Word)
		{
			column--;
		}
		return true;
	}

	/// <summary>
	/// Moves past the rest of the word under the column; a word ends at the line end at the latest.
	/// </summary>
	private bool SkipWordForward()
	{
		string text = line.ToString();
		while (column >= 0 && column < text.Length && GetCharKind(text[column]) == CharKind.Word)
		{
			column++;
		}
		return true;
	}

	/// <summary>
	/// Moves over non-word characters to the start of the next word; false when the line ends
	/// first, so the caller goes on with the line below.
	/// </summary>
	private bool SkipNonWordForward()
	{
		string text = line.ToString();
		if (column < 0)
		{
			return false;
		}
		while (column < text.Length && GetCharKind(text[column]) == CharKind.Other)
		{
			column++;
		}
		return column < text.Length;
	}
}
