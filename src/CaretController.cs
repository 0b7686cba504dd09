/*
 * Drives the Win32 system caret for a grid view, turning the model's caret column and row into
 * pixel positions from the grid layout. Attach must run before creating or placing the caret,
 * because those steps read the metrics, layout and model it stores. The created flag is static, so
 * all instances share it; placing creates the caret on demand and drops it again when positioning
 * fails.
 */
using System;
using System.Runtime.InteropServices;

internal class CaretController
{
	[DllImport("User32.dll")]
	private static extern bool CreateCaret(IntPtr hWnd, int hBitmap, int width, int height);

	[DllImport("User32.dll")]
	private static extern bool SetCaretPos(int x, int y);

	[DllImport("User32.dll")]
	private static extern bool DestroyCaret();

	[DllImport("User32.dll")]
	private static extern bool ShowCaret(IntPtr hWnd);

	[DllImport("User32.dll")]
	private static extern bool HideCaret(IntPtr hWnd);

	private GridView grid;

	private IntPtr handle;

	private FontMetrics metrics;

	private GridLayout layout;

	private EditorView view;

	private static bool caretCreated = false;

	private bool firstResume = true;

	internal CaretController(GridView gridView)
	{
		grid = gridView;
		handle = gridView.Handle;
	}

	internal void Attach()
	{
		metrics = grid.Metrics;
		layout = grid.Layout;
		view = grid.Model;
	}

	internal void CreateCaretIfNeeded()
	{
		if (!caretCreated)
		{
			using (System.Drawing.Graphics graphics = grid.CreateGraphics())
				metrics.MeasureFont(graphics);
			// The font is measured first; the caret is then a solid bar 2 pixels high and one
			// character cell wide, rounded to whole pixels.
			caretCreated = CreateCaret(handle, 0, (int)Math.Round(layout.charWidth), 2);
			ShowNative();
		}
	}

	internal void Resume()
	{
		CreateCaretIfNeeded();
		// The first resume only creates the caret; each later resume also moves it to the model's
		// caret cell.
		if (!firstResume)
		{
			PlaceAtCaret();
		}
		firstResume = false;
	}

	internal void DestroyIfCreated()
	{
		if (caretCreated)
		{
			caretCreated = false;
			HideCaret(handle);
			DestroyCaret();
		}
	}

	internal void PlaceAtCaret()
	{
		PlaceAt(view.CaretColumn, view.CaretRow);
	}

	internal void PlaceAt(int column, int row)
	{
		try
		{
			if (!caretCreated)
			{
				CreateCaretIfNeeded();
			}
			if (caretCreated)
			{
				int visibleColumn = column - view.FirstColumn;
				int visibleRow = row - view.FirstRow;
				// With header left 0, charWidth 7.5 and the caret 4 columns past FirstColumn, left
				// is 0 + 30 + 5 - 1 = 34; top puts the bar 2 pixels above the bottom of the
				// caret's row.
				int left = layout.headerRect.Left + (int)Math.Round(visibleColumn * layout.charWidth) + 5 - 1;
				int top = layout.headerRect.Top + (visibleRow + 1) * layout.rowHeight - 2;
				bool placed = SetCaretPos(left, top);
				if (!placed)
				{
					// A failed SetCaretPos destroys the caret and clears the flag, so the next
					// placement creates it again.
					DestroyCaret();
					caretCreated = false;
				}
			}
		}
		catch
		{
		}
	}

	internal void ShowNative()
	{
		ShowCaret(handle);
	}

	internal void HideNative()
	{
		HideCaret(handle);
	}
}
