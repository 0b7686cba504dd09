/*
 * A rich text box that shows the code view context menu on right-click and runs
 * CommandBase.ExecuteAll whenever the selection changes. Copy in that menu is enabled only when
 * the click point falls inside a non-empty selection.
 */
using System;

internal class ContextRichTextBox : System.Windows.Forms.RichTextBox
{
    internal ContextRichTextBox()
    {
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(HandleMouseUp);
        this.SelectionChanged += new EventHandler(HandleSelectionChanged);
    }

    /// <summary>
    /// On right-click, enables Copy only when the click lands inside the current selection, then
    /// shows the code view menu at that screen point.
    /// </summary>
    private void HandleMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Right)
        {
            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
            System.Drawing.Point point = new System.Drawing.Point(e.X, e.Y);

            ContextMenus.SetCopyEnabled(IsInSelection(point));

            // PointToScreen turns the client-relative click point into the screen coordinates the
            // popup is placed at.
            ContextMenus.CodeViewMenu.TrackPopup(control.PointToScreen(point));
        }
    }

    /// <summary>
    /// The end is exclusive: with SelectionStart 4 and SelectionLength 3, character indices 4 to 6
    /// count and 7 does not. An empty selection never counts.
    /// </summary>
    private bool IsInSelection(System.Drawing.Point point)
    {
        if (this.SelectionLength > 0)
        {
            int charIndex = GetCharIndexFromPosition(point);
            if (charIndex >= this.SelectionStart && charIndex < this.SelectionStart + this.SelectionLength)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    private void HandleSelectionChanged(object sender, System.EventArgs e)
    {
        // SelectionChanged also fires on plain caret moves, so this runs often.
        CommandBase.ExecuteAll();
    }
}
