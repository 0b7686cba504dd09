/// <summary>
/// Whether a visible row holds part of the selection; the selected part's rectangle is kept in
/// GridLayout.rowRects at the same index.
/// </summary>
internal class RowSelection
{
    internal bool Selected;

    internal RowSelection()
    {
    }
}
