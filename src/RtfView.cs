using System;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// A code view's text in a rich text box, which the find dialog searches (SearchCommands): Fill
/// copies in the view's text and selection, and a match shown here is selected in the view.
/// </summary>
internal class RtfView : ContextRichTextBox
{
    private GridView view;

    private CodeWriter writer;

    internal RtfView(GridView view, CodeWriter writer)
    {
        this.view = view;
        this.writer = writer;
        // Lines must not wrap, so a line of the box is a line of the view.
        WordWrap = false;
    }

    /// <summary>
    /// Refilled before each search, since a rename changes the text. Set at once, as plain text:
    /// this box is not shown, and appending item by item takes seconds for a long class.
    /// </summary>
    internal void Fill()
    {
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < writer.LineCount(); i++)
            text.Append(writer.GetLine(i).ToString()).Append('\n');
        Text = text.ToString();
        TextPosition[] range = view.SelectionTracker.GetRange();
        int start = OffsetOf(range[0]);
        Select(start, OffsetOf(range[1]) - start);
    }

    /// <summary>
    /// A column counts characters of the line's text, as the view's copy does.
    /// </summary>
    private int OffsetOf(TextPosition position)
    {
        int length = writer.GetLine(position.Row).ToString().Length;
        return GetFirstCharIndexFromLine(position.Row) + Math.Min(position.Column, length);
    }

    /// <summary>
    /// Searches the filled text itself, as RichTextBox.Find does (end -1: to the end of the
    /// text): under Mono the box's own search fails on a text set anew before each search.
    /// </summary>
    internal new int Find(string word, int start, RichTextBoxFinds options)
    {
        return Find(word, start, -1, options);
    }

    internal new int Find(string word, int start, int end, RichTextBoxFinds options)
    {
        string text = Text;
        if (end < 0 || end > text.Length)
            end = text.Length;
        StringComparison comparison = (options & RichTextBoxFinds.MatchCase) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        bool reverse = (options & RichTextBoxFinds.Reverse) != 0;
        start = Math.Max(start, 0);
        for (int pos = reverse ? end - word.Length : start; pos >= start && pos + word.Length <= end; pos += reverse ? -1 : 1)
        {
            if (string.Compare(text, pos, word, 0, word.Length, comparison) == 0
                && ((options & RichTextBoxFinds.WholeWord) == 0 || !IsWordChar(text, pos - 1) && !IsWordChar(text, pos + word.Length)))
                return pos;
        }
        return -1;
    }

    /// <summary>
    /// A word is made of the characters the view's own word moves take.
    /// </summary>
    private bool IsWordChar(string text, int index)
    {
        return index >= 0 && index < text.Length && view.Commands.IsWordChar(text[index]);
    }

    /// <summary>
    /// This text is not shown: the view it stands for takes the focus.
    /// </summary>
    internal new bool Focus()
    {
        return view.Focus();
    }

    /// <summary>
    /// Selects a match found at the offset, here and in the view.
    /// </summary>
    internal void ShowMatch(int offset, int length)
    {
        Select(offset, length);
        int row = GetLineFromCharIndex(offset);
        view.SelectText(offset - GetFirstCharIndexFromLine(row), row, length);
    }
}
