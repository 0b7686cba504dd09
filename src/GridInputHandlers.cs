/*
 * Turns mouse and keyboard input into caret moves, scrolling and selection changes for the grid
 * view. MouseHandler and KeyboardHandler move the caret in EditorView, adjust FirstRow and
 * FirstColumn so the caret stays in view, set the scroll bars to match and ask the view to
 * repaint. SelectionTracker keeps an anchor cell, an end cell and a three-state mode. A selection
 * starts at the caret when Shift goes down or the left button is pressed, follows the caret on
 * each move through CommitSelection, and becomes final when Shift or the button is released. Each
 * class gets its partners from the owning view in its Bind method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class MouseHandler
{
    private GridView owner;
    private VScrollBar verticalScroll;
    private HScrollBar horizontalScroll;
    private EditorView view;
    private CaretController caret;
    private InlineEditor editor;
    private SelectionTracker selection;
    /// <summary>
    /// Set only by a left press in this view, so a drag that began elsewhere does not move the
    /// caret.
    /// </summary>
    private bool dragging = false;

    internal MouseHandler(GridView owner)
    {
        this.owner = owner;
    }

    internal void BindControls()
    {
        verticalScroll = owner.VerticalScroll;
        horizontalScroll = owner.HorizontalScroll;
        view = owner.Model;
        caret = owner.Selector;
        editor = owner.Editor;
        selection = owner.SelectionTracker;
    }

    internal void ResetDrag()
    {
        dragging = false;
    }

    internal void HandleMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            dragging = true;
            // The caret moves to the clicked cell before the selection starts, so the anchor lands
            // on that cell.
            view.MoveCaretToPoint(e.X, e.Y, false);
            selection.ExtendSelectionDown();
            caret.PlaceAtCaret();
        }
    }

    internal void HandleMouseUp(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            dragging = false;
            // Ends the drag; a press and release on the same cell leaves no selection.
            selection.ExtendSelectionUp();
        }
        else if (e.Button == MouseButtons.Right)
        {
            var location = new Point(e.X, e.Y);
            // Copy is enabled only when there is a selection; the menu opens at the click point,
            // converted to screen coordinates.
            ContextMenus.SetCopyEnabled(selection.HasSelection());
            ContextMenus.CodeViewMenu.TrackPopup(owner.PointToScreen(location));
        }
    }

    internal void HandleMouseDrag(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && dragging)
        {
            // Moves with extension; the selection end then follows the caret.
            view.MoveCaretToPoint(e.X, e.Y, true);
            selection.ContinueSelection();
            caret.PlaceAtCaret();
        }
    }

    internal void HandleDoubleClick()
    {
        editor.BeginEdit();
    }

    internal void HandleMouseWheel(MouseEventArgs e)
    {
        // One notch is 120 units of Delta. E.g. Delta -240 with 3 lines per notch gives 2 notches
        // and a target 6 rows further down; a Delta under 120 scrolls nothing.
        int notches = Math.Abs(e.Delta) / 120;
        int target = verticalScroll.Value - SystemInformation.MouseWheelScrollLines * Math.Sign(e.Delta) * notches;
        // Clamped to the last full page. When all lines fit, the Min bound is zero or negative and
        // Max turns it into 0.
        verticalScroll.Value = Math.Max(0, Math.Min(view.LineCount - view.VisibleRows, target));
        view.OnVerticalScroll();
        owner.InvalidateAll();
    }
}

internal class KeyboardHandler
{
    private GridView owner;
    private VScrollBar verticalScroll;
    private HScrollBar horizontalScroll;
    private EditorView view;
    private CaretController caret;
    private InlineEditor editor;
    private SelectionTracker selection;
    private CursorNavigator navigator;
    /// <summary>
    /// Control and Shift are tracked from their own key events rather than from the modifier bits
    /// of other keys.
    /// </summary>
    private bool controlDown = false;
    private bool shiftDown = false;

    internal KeyboardHandler(GridView owner)
    {
        this.owner = owner;
    }

    internal void BindControls()
    {
        verticalScroll = owner.VerticalScroll;
        horizontalScroll = owner.HorizontalScroll;
        view = owner.Model;
        caret = owner.Selector;
        editor = owner.Editor;
        selection = owner.SelectionTracker;
        navigator = owner.Commands;
    }

    /// <summary>
    /// Returns true when the key is taken, so PreProcessMessage stops it from going further.
    /// </summary>
    internal bool HandleKeyDown(Keys key)
    {
        if (key == Keys.ControlKey)
        {
            controlDown = true;
            return true;
        }
        if (key == Keys.ShiftKey)
        {
            // Shift key repeat calls this again; BeginExtending keeps the anchor while extending.
            selection.ExtendSelectionLeft();
            shiftDown = true;
            return true;
        }
        // Control is checked before Shift, so Ctrl+Shift+key goes to the control keys.
        if (controlDown)
            return HandleControlNavigation(key);
        if (shiftDown)
            return HandleShiftNavigation(key);
        return HandleNavigationKey(key);
    }

    internal bool HandleKeyUp(Keys key)
    {
        if (key == Keys.ControlKey)
        {
            controlDown = false;
            return true;
        }
        if (key == Keys.ShiftKey)
        {
            // Releasing Shift makes the selection final, or leaves none if it is empty.
            selection.ExtendSelectionRight();
            shiftDown = false;
            return true;
        }
        return false;
    }

    internal void ResetModifiers()
    {
        controlDown = false;
        shiftDown = false;
    }

    private bool HandleNavigationKey(Keys key)
    {
        switch (key)
        {
            case Keys.Enter: StartEditing(); return true;
            case Keys.Up: MoveUp(); return true;
            case Keys.Down: MoveDown(); return true;
            case Keys.Left: MoveLeft(); return true;
            case Keys.Right: MoveRight(); return true;
            case Keys.PageUp: PageUp(); return true;
            case Keys.PageDown: PageDown(); return true;
            case Keys.Home: MoveToLineStart(); return true;
            case Keys.End: MoveToLineEnd(); return true;
            default: return false;
        }
    }

    private bool HandleShiftNavigation(Keys key)
    {
        switch (key)
        {
            case Keys.Up: ExtendUp(); return true;
            case Keys.Down: ExtendDown(); return true;
            case Keys.Left: ExtendLeft(); return true;
            case Keys.Right: ExtendRight(); return true;
            case Keys.PageUp: ExtendPageUp(); return true;
            case Keys.PageDown: ExtendPageDown(); return true;
            case Keys.Home: ExtendToLineStart(); return true;
            case Keys.End: ExtendToLineEnd(); return true;
            default: return false;
        }
    }

    private bool HandleControlNavigation(Keys key)
    {
        switch (key)
        {
            case Keys.Left: PreviousWord(); return true;
            case Keys.Right: NextWord(); return true;
            case Keys.PageUp: MoveToTop(); return true;
            // Ctrl+PageUp and Ctrl+Home both go to the first cell; Ctrl+PageDown and Ctrl+End both
            // go to the last line.
            case Keys.PageDown: SelectLastCell(); return true;
            case Keys.Home: MoveToTop(); return true;
            case Keys.End: SelectLastCell(); return true;
            // Ctrl+Insert copies the selection to the clipboard through ApplySelection.
            case Keys.Insert: ClearSelectionExtent(); return true;
            default: return false;
        }
    }

    private void StartEditing()
    {
        editor.BeginEdit();
    }

    internal void MoveUp()
    {
        if (view.CaretRow <= 0)
            return;

        view.CaretRow--;
        // Scrolls up so the caret is the top row. InvalidateAll makes the next paint place the
        // caret, so PlaceAtCaret is not needed on this path.
        if (view.CaretRow < view.FirstRow)
        {
            view.FirstRow = view.CaretRow;
            owner.InvalidateAll();
            // Setting the bar raises its ValueChanged when the value changes, and the model then
            // follows the new origin.
            verticalScroll.Value = view.FirstRow;
            return;
        }
        caret.PlaceAtCaret();
    }

    internal void MoveDown()
    {
        if (view.CaretRow >= view.LineCount - 1)
            return;

        view.CaretRow++;
        if (view.CaretRow >= view.FirstRow + view.VisibleRows)
        {
            // E.g. 10 visible rows, origin 0, caret moved to row 10: the origin becomes 1, so row
            // 10 is the bottom row.
            view.FirstRow = view.CaretRow - view.VisibleRows + 1;
            owner.InvalidateAll();
            verticalScroll.Value = view.FirstRow;
            return;
        }
        caret.PlaceAtCaret();
    }

    private void MoveLeft()
    {
        if (view.CaretColumn <= 0)
            return;

        view.CaretColumn--;
        if (view.CaretColumn < view.FirstColumn)
        {
            view.FirstColumn = view.CaretColumn;
            owner.InvalidateAll();
            horizontalScroll.Value = view.FirstColumn;
            return;
        }
        caret.PlaceAtCaret();
    }

    private void MoveRight()
    {
        // The bound is the widest line, not the caret's own line, so the caret can go past the end
        // of a short line.
        if (view.CaretColumn >= view.MaxLineWidth - 1)
            return;

        view.CaretColumn++;
        if (view.CaretColumn >= view.FirstColumn + view.VisibleColumns)
        {
            view.FirstColumn = view.CaretColumn - view.VisibleColumns + 1;
            owner.InvalidateAll();
            horizontalScroll.Value = view.FirstColumn;
            return;
        }
        caret.PlaceAtCaret();
    }

    private void PageUp()
    {
        if (view.CaretRow <= 0)
            return;

        // One row overlaps the previous page: with 10 visible rows the move is 9.
        int step = view.VisibleRows - 1;
        view.CaretRow -= step;
        view.FirstRow -= step;
        // E.g. 40 lines, 10 rows, caret 12 and origin 5 become 3 and -4. The origin is put back to
        // 0 and the caret stays on 3.
        if (view.CaretRow < 0)
        {
            view.CaretRow = 0;
            view.FirstRow = 0;
        }
        else if (view.FirstRow < 0)
        {
            // When all lines fit, the caret gets back the rows the origin overshot. E.g. 10 lines
            // and 10 rows, caret 9, origin 0: the caret goes to 0 and the origin to -9. The caret
            // then gets 9 back, which equals VisibleRows - 1, so it is set to 0, the top.
            if (view.VisibleRows >= view.LineCount)
            {
                view.CaretRow += Math.Abs(view.FirstRow);
                if (view.CaretRow == view.VisibleRows - 1)
                    view.CaretRow = 0;
            }
            view.FirstRow = 0;
        }
        verticalScroll.Value = view.FirstRow;
        owner.InvalidateAll();
        caret.PlaceAtCaret();
    }

    private void PageDown()
    {
        if (view.CaretRow >= view.LineCount - 1)
            return;

        int step = view.VisibleRows - 1;
        view.CaretRow += step;
        view.FirstRow += step;
        // E.g. 30 lines, 10 rows, caret 25, origin 18: caret 34 is past the end, so the caret
        // becomes 29 and the origin 20, the last full page.
        if (view.CaretRow >= view.LineCount)
        {
            view.CaretRow = view.LineCount - 1;
            view.FirstRow = view.LineCount - view.VisibleRows;
            if (view.FirstRow < 0)
                view.FirstRow = 0;
        }
        else if (view.FirstRow + view.VisibleRows > view.LineCount)
        {
            if (view.VisibleRows >= view.LineCount)
            {
                view.CaretRow = view.CaretRow - view.FirstRow - view.VisibleRows + view.LineCount;
                if (view.CaretRow == view.LineCount - view.VisibleRows)
                    view.CaretRow = view.LineCount - 1;
            }
            // E.g. caret 15 and origin 10 become 24 and 19. Since 19 + 10 passes 30 lines, the
            // origin goes back to 20 and the caret stays on 24.
            view.FirstRow = view.LineCount - view.VisibleRows;
        }
        verticalScroll.Value = view.FirstRow;
        owner.InvalidateAll();
        caret.PlaceAtCaret();
    }

    private void MoveToLineStart()
    {
        view.FirstColumn = 0;
        view.CaretColumn = 0;
        horizontalScroll.Value = 0;
        owner.InvalidateAll();
        caret.PlaceAtCaret();
    }

    private void MoveToLineEnd()
    {
        // The caret goes just past the line's last character, capped at the widest line's last
        // column.
        view.CaretColumn = view.CaretLineLength();
        if (view.CaretColumn >= view.MaxLineWidth)
            view.CaretColumn = view.MaxLineWidth - 1;

        if (view.CaretColumn < view.FirstColumn)
        {
            view.FirstColumn = Math.Max(0, view.CaretColumn - view.VisibleColumns + 1);
            owner.InvalidateAll();
        }
        else if (view.CaretColumn >= view.FirstColumn + view.VisibleColumns)
        {
            // E.g. a line of length 60 with 40 visible columns from column 0: 60 >= 40, so the
            // origin becomes 21 and column 60 is the rightmost shown.
            view.FirstColumn = view.CaretColumn - view.VisibleColumns + 1;
            owner.InvalidateAll();
        }
        horizontalScroll.Value = view.FirstColumn;
        caret.PlaceAtCaret();
    }

    private void PreviousWord()
    {
        navigator.MoveToPreviousWord();
    }

    private void NextWord()
    {
        navigator.MoveToNextWord();
    }

    private void MoveToTop()
    {
        // Both the origin and the caret go to row 0, column 0.
        view.FirstColumn = view.CaretColumn = 0;
        view.FirstRow = view.CaretRow = 0;
        verticalScroll.Value = horizontalScroll.Value = 0;
        owner.InvalidateAll();
        caret.PlaceAtCaret();
    }

    internal void SelectLastCell()
    {
        view.FirstColumn = view.CaretColumn = 0;
        // The caret goes to column 0 of the last line, and the origin to the last full page, or to
        // 0 when all lines fit.
        view.FirstRow = view.LineCount > view.VisibleRows ? view.LineCount - view.VisibleRows : 0;
        view.CaretRow = view.LineCount - 1;
        horizontalScroll.Value = 0;
        // Before the first layout (no visible rows) the bar has no range: that layout sets it.
        if (view.VisibleRows > 0)
            verticalScroll.Value = view.FirstRow;
        owner.InvalidateAll();
        caret.PlaceAtCaret();
    }

    internal void ClearSelectionExtent()
    {
        selection.ApplySelection();
    }

    private void ExtendUp()
    {
        MoveUp();
        // The Shift key press has already anchored the selection; this moves its end to the new
        // caret.
        selection.CommitSelection();
    }

    private void ExtendDown()
    {
        MoveDown();
        selection.CommitSelection();
    }

    private void ExtendLeft()
    {
        MoveLeft();
        selection.CommitSelection();
    }

    private void ExtendRight()
    {
        MoveRight();
        selection.CommitSelection();
    }

    private void ExtendPageUp()
    {
        PageUp();
        selection.CommitSelection();
    }

    private void ExtendPageDown()
    {
        PageDown();
        selection.CommitSelection();
    }

    private void ExtendToLineStart()
    {
        MoveToLineStart();
        selection.CommitSelection();
    }

    private void ExtendToLineEnd()
    {
        MoveToLineEnd();
        selection.CommitSelection();
    }
}

internal partial class SelectionTracker
{
    internal bool isActive;
    /// <summary>
    /// One entry per visible row, rebuilt by UpdateHitRegions when the visible row count changes.
    /// </summary>
    internal RowSelection[] hitRegions;
    private GridView owner;
    private CodeWriter writer;
    private KeyboardHandler keyboard;
    private GridLayout layout;
    private EditorView view;
    private bool dragging;
    /// <summary>
    /// The anchor is where the selection began and the end is where the caret is now; either may
    /// come first in text order.
    /// </summary>
    private int anchorColumn;
    private int anchorRow;
    private int endColumn;
    private int endRow;

    internal SelectionTracker(GridView owner, CodeWriter writer)
    {
        isActive = false;
        hitRegions = new RowSelection[0];
        selectionMode = 0;
        dragging = false;
        this.owner = owner;
        this.writer = writer;
    }

    internal void BindDependencies()
    {
        keyboard = owner.KeyboardHandler;
        layout = owner.Layout;
        view = owner.Model;
    }

    internal void EndSelection()
    {
        bool hadSelection = HasSelection();
        isActive = false;
        selectionMode = 0;
        // Commands run and the view repaints only when a selection actually disappears.
        if (hadSelection)
        {
            CommandBase.ExecuteAll();
            owner.InvalidateAll();
        }
    }

    private void ResetIfEmpty()
    {
        if (anchorColumn == endColumn && anchorRow == endRow)
            selectionMode = 0;
    }

    /// <summary>
    /// Shift down and a left press both begin extending; Shift up and a left release both end it.
    /// </summary>
    internal void ExtendSelectionLeft()
    {
        BeginExtending();
    }

    internal void ExtendSelectionRight()
    {
        EndExtending();
    }

    internal void ExtendSelectionDown()
    {
        BeginExtending();
    }

    internal void ExtendSelectionUp()
    {
        EndExtending();
    }

    internal void ContinueSelection()
    {
        CommitSelection();
    }

    internal void BeginSelectAll()
    {
        anchorColumn = 0;
        anchorRow = 0;
        endColumn = 0;
        // CommitSelection replaces this end row with the caret, which SelectLastCell has just
        // placed on column 0 of the last line.
        endRow = writer.LineCount() - 1;
        selectionMode = 2;
        keyboard.SelectLastCell();
        CommitSelection();
    }

    internal void CommitSelection()
    {
        // The end always follows the caret; the anchor stays where it is.
        endColumn = view.CaretColumn;
        endRow = view.CaretRow;
        UpdateHitRegions();
        owner.InvalidateAll();
        CommandBase.ExecuteAll();
    }

    internal void ApplySelection()
    {
        if (!HasSelection())
            return;

        var anchor = new TextPosition(anchorColumn, anchorRow);
        var end = new TextPosition(endColumn, endRow);
        // The copy receives the two corners in text order, the earlier one first.
        if (TextPosition.Less(anchor, end))
            view.CopySelectionToClipboard(anchorColumn, anchorRow, endColumn, endRow);
        else
            view.CopySelectionToClipboard(endColumn, endRow, anchorColumn, anchorRow);
    }

    /// <summary>
    /// The selection's start and end in text order, or the caret twice when nothing is selected.
    /// </summary>
    internal TextPosition[] GetRange()
    {
        var start = new TextPosition(view.CaretColumn, view.CaretRow);
        var end = new TextPosition(start);
        if (HasSelection())
        {
            start = new TextPosition(anchorColumn, anchorRow);
            end = new TextPosition(endColumn, endRow);
            if (TextPosition.Less(end, start))
                TextPosition.Swap(start, end);
        }
        return new TextPosition[] { start, end };
    }

    /// <summary>
    /// Selects length cells of a row from the column, with the caret at their end, scrolled into
    /// view (a match of the find dialog).
    /// </summary>
    internal void SelectRange(int column, int row, int length)
    {
        anchorColumn = column;
        anchorRow = row;
        // E.g. column 4, row 30, length 6 puts the caret on column 10. With 35 lines and 10 rows,
        // a row out of view makes the origin row 25. With 8 visible columns starting at 0, the
        // column origin becomes 3.
        view.CaretColumn = column + length;
        view.CaretRow = row;
        if (row < view.FirstRow || row >= view.FirstRow + view.VisibleRows)
            view.FirstRow = Math.Max(0, Math.Min(row, view.LineCount - view.VisibleRows));
        if (column < view.FirstColumn)
            view.FirstColumn = column;
        if (view.CaretColumn >= view.FirstColumn + view.VisibleColumns)
            view.FirstColumn = view.CaretColumn - view.VisibleColumns + 1;
        // Mode 2 is set before CommitSelection takes the end from the caret, so the match counts
        // as a finished selection.
        selectionMode = 2;
        CommitSelection();
    }

    /// <summary>
    /// 0: no selection; 1: being extended (Shift or the left button held); 2: made.
    /// </summary>
    internal int selectionMode;

    internal bool HasSelection()
    {
        // A zero-width selection, with anchor equal to end, counts as none in any mode.
        return selectionMode != 0 && (anchorColumn != endColumn || anchorRow != endRow);
    }

    /// <summary>
    /// Starts a new selection anchored at the caret; repeated calls while extending (key repeat of
    /// Shift) keep the anchor.
    /// </summary>
    internal void BeginExtending()
    {
        if (selectionMode == 1)
            return;
        // Any earlier selection is dropped before the new anchor is taken.
        EndSelection();
        anchorColumn = endColumn = view.CaretColumn;
        anchorRow = endRow = view.CaretRow;
        selectionMode = 1;
        dragging = true;
        UpdateHitRegions();
    }

    internal void EndExtending()
    {
        if (selectionMode != 1)
            return;
        dragging = false;
        selectionMode = 2;
        // A press and release on one cell leaves mode 0.
        ResetIfEmpty();
        UpdateHitRegions();
        owner.InvalidateAll();
        CommandBase.ExecuteAll();
    }

    /// <summary>
    /// Marks each visible row that holds part of the selection and puts the selected part's
    /// rectangle in the layout's row rectangles; the end column is exclusive, as for the copy.
    /// </summary>
    internal void UpdateHitRegions()
    {
        int rows = view.VisibleRows;
        // The arrays are rebuilt only when the row count changes, so most calls reuse them.
        if (hitRegions.Length != rows)
        {
            hitRegions = new RowSelection[rows];
            for (int i = 0; i < rows; i++)
                hitRegions[i] = new RowSelection();
        }
        if (layout.rowRects.Length != rows)
            layout.rowRects = new Rectangle[rows];

        isActive = HasSelection();
        var start = new TextPosition(anchorColumn, anchorRow);
        var end = new TextPosition(endColumn, endRow);
        if (TextPosition.Less(end, start))
            TextPosition.Swap(start, end);

        for (int i = 0; i < rows; i++)
        {
            hitRegions[i].Selected = false;
            int line = view.FirstRow + i;
            // Rows outside the selection or past the end of the text are left unmarked.
            if (!isActive || line < start.Row || line > end.Row || line >= view.LineCount)
                continue;
            int first = line == start.Row ? start.Column : 0;
            int last = line == end.Row ? end.Column : view.GetLineLength(line);
            first = Math.Max(first, view.FirstColumn);
            last = Math.Min(last, view.FirstColumn + view.VisibleColumns);
            // Nothing shows when the selected part is empty or lies wholly outside the visible
            // columns.
            if (last <= first)
                continue;
            // With 8.0 pixels a cell and column origin 0, columns 3 to 10 give x 29 and width 56.
            hitRegions[i].Selected = true;
            // Same origin as the text drawn by Painter: 5 pixels in, rows from the text area top.
            layout.rowRects[i] = new Rectangle(
                5 + (int)Math.Round((first - view.FirstColumn) * layout.charWidth),
                layout.headerRect.Top + i * layout.rowHeight,
                (int)Math.Ceiling((last - first) * layout.charWidth),
                layout.rowHeight);
        }
    }
}
