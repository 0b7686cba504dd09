using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Known input for the code view: a class whose method uses its field, so that name repeats.
/// </summary>
public class CodeViewSample
{
    internal int count;

    public int Next(int step)
    {
        count = count + step;
        return count;
    }
}

[Collection("App")]
public class CodeViewTests
{
    private const int WM_KEYDOWN = 0x100;

    /// <summary>
    /// Loads the test assembly as a module of its own and opens CodeViewSample's class code, as
    /// selecting the class and pressing F5 does; returns the class's tree item.
    /// </summary>
    static TreeItem OpenSampleClass(out GridView view)
    {
        App.Start();
        Assert.True(TreeLoader.Open(typeof(CodeViewSample).Assembly.Location));
        TreeItem module = ((ModuleTree.TreeNodeItem)ModuleTree.treeView.SelectedNode).Item;
        TreeItem type = Find(module, typeof(CodeViewSample).Name);
        ModuleTree.treeView.SelectedNode = type.GuiNode;
        CommandBase.DecompileClass.Invoke();
        view = CommandHub.Tabs.SelectedView();
        Assert.NotNull(view);
        Pump(50);
        return type;
    }

    static TreeItem Find(TreeItem item, string name)
    {
        if (item.Name == name && !(item is ModelNode))
            return item;
        for (int i = 0; i < item.Children.Count(); i++)
        {
            TreeItem found = Find(item.Children.GetItem(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    static void Pump(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        do
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
        while (DateTime.Now < end);
    }

    /// <summary>
    /// Runs an action that opens modal dialogs and answers them: the find dialog gets the word
    /// (whole words off) and OK; any other, a message box, is read and closed as its OK would.
    /// Returns the captions of the message boxes.
    /// </summary>
    static System.Collections.ArrayList Answer(string word, Action action)
    {
        System.Collections.ArrayList captions = new System.Collections.ArrayList();
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
            {
                if (open == AppComponents.MainForm || !open.Visible)
                    continue;
                DisSharp.SearchForm find = open as DisSharp.SearchForm;
                if (find != null)
                {
                    find.findWhatBox.Text = word;
                    find.matchWholeWord.Checked = false;
                    find.DialogResult = DialogResult.OK;
                }
                else
                {
                    captions.Add(open.Text);
                    open.Close();
                }
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
        }
        return captions;
    }

    static void Key(Control control, Keys key)
    {
        Message msg = Message.Create(control.Handle, WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero);
        control.PreProcessMessage(ref msg);
    }

    static void CloseSelectedTab()
    {
        foreach (Control c in DocumentTabHost.DocumentTabs.Controls)
            if (c is Button)
                ((Button)c).PerformClick();
    }

    /// <summary>
    /// The text the view draws, read row by row from what it lays out as the user scrolls down.
    /// </summary>
    static string ShownText(GridView view)
    {
        StringBuilder text = new StringBuilder();
        for (int top = 0; top < view.Model.LineCount; top += view.Model.VisibleRows)
        {
            view.VerticalScroll.Value = Math.Min(top, view.VerticalScroll.Maximum);
            view.Refresh();
            for (int row = top - view.Model.FirstRow; row < view.Model.VisibleRows && view.Model.FirstRow + row < view.Model.LineCount; row++)
            {
                VisualLine line = view.Model.GetLine(row);
                for (int i = 0; i < line.RunCount; i++)
                    if (line[i].style == RunStyle.Normal)
                        text.Append(line[i].text);
                text.Append('\n');
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// Clicks the left button on the first cell of the item's name in the view, as a user
    /// would, and returns that cell's row.
    /// </summary>
    static int ClickOnName(GridView view, TreeItem item)
    {
        view.Refresh();
        for (int row = 0; row < view.Model.VisibleRows; row++)
        {
            VisualLine line = view.Model.GetLine(row);
            for (int i = 0; i < line.RunCount; i++)
            {
                NamedSegment name = line[i].segment as NamedSegment;
                if (name != null && name.Item == item)
                {
                    int x = view.Layout.headerRect.Left + (int)((line[i].StartColumn - view.Model.FirstColumn + 0.5) * view.Layout.charWidth) + 5;
                    int y = view.Layout.headerRect.Top + row * view.Layout.rowHeight + view.Layout.rowHeight / 2;
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                    view.MouseHandler.HandleMouseDown(click);
                    view.MouseHandler.HandleMouseUp(click);
                    return view.Model.FirstRow + row;
                }
            }
        }
        throw new Exception("name not shown");
    }

    /// <summary>
    /// Enter on the name opens the inline editor; the new name is typed and Enter commits it.
    /// </summary>
    static void RenameInPlace(GridView view, TreeItem item, string name)
    {
        ClickOnName(view, item);
        Key(view, Keys.Enter);
        Pump(100);
        TextBox box = null;
        foreach (Control c in view.Controls)
            if (c is KeyAwareTextBox && c.Visible)
                box = (TextBox)c;
        Assert.NotNull(box);
        Assert.Equal(item.Name, box.Text);
        box.Text = name;
        Key(box, Keys.Enter);
        Pump(20);
    }

    /// <summary>
    /// Gives the main window that size, out of any maximized state, and lets the view lay itself
    /// out; returns what puts the window back.
    /// </summary>
    static Action ResizeWindow(int width, int height)
    {
        Form form = AppComponents.MainForm;
        FormWindowState state = form.WindowState;
        System.Drawing.Size size = form.Size;
        form.WindowState = FormWindowState.Normal;
        form.Size = new System.Drawing.Size(width, height);
        Pump(50);
        return delegate
        {
            form.Size = size;
            form.WindowState = state;
        };
    }

    [Fact]
    public void SelectAllCopyAndSaveGiveTheTextTheViewShows()
    {
        GridView view;
        OpenSampleClass(out view);
        // A resized page lays itself out anew: small, it needs both scroll bars; then wide enough
        // for every line, it hides the horizontal one.
        Action restore = ResizeWindow(500, 300);
        Assert.True(view.HorizontalScroll.Visible);
        ResizeWindow(2400, 700);
        Assert.False(view.HorizontalScroll.Visible);
        string shown = ShownText(view);
        Assert.True(view.Model.VisibleColumns >= view.Model.MaxLineWidth);
        Assert.Contains(typeof(CodeViewSample).Name, shown);
        Assert.Contains("Next", shown);

        // Edit › Select all, then Ctrl+C.
        CommandBase.SelectAll.Invoke();
        Assert.True(view.HasSelection());
        CommandBase.Copy.Invoke();
        Assert.Equal(shown.TrimEnd('\n'), Clipboard.GetText().Replace(Environment.NewLine, "\n").TrimEnd('\n'));

        // File › Save text writes, below its save dialog, what the view shows.
        string path = Path.Combine(Path.GetTempPath(), "codeview-save.txt");
        using (StreamWriter writer = File.CreateText(path))
            CommandHub.Tabs.SelectedView().Export(writer);
        Assert.Equal(shown, File.ReadAllText(path).Replace(Environment.NewLine, "\n"));

        restore();
        CloseSelectedTab();
    }

    [Fact]
    public void RenameInPlaceReachesTheTreeItemAndMarksTheProjectChanged()
    {
        GridView view;
        TreeItem type = OpenSampleClass(out view);
        Assert.False(type.Scope.changeTracker.IsSet);

        RenameInPlace(view, type, "Renamed");

        Assert.Equal("Renamed", type.Name);
        Assert.Contains("Renamed", type.GuiNode.Text);
        Assert.True(type.Scope.changeTracker.IsSet);
        Assert.Contains("Renamed", ShownText(view));
        CloseSelectedTab();
    }

    [Fact]
    public void AnInvalidNameIsRefusedWithTheProgramsMessage()
    {
        GridView view;
        TreeItem type = OpenSampleClass(out view);
        string name = type.Name;
        System.Collections.ArrayList captions = Answer(null, delegate { RenameInPlace(view, type, "1 bad"); });

        Assert.Equal(new object[] { Strings.InvalidNameCaption() }, captions.ToArray());
        Assert.Equal(name, type.Name);
        Assert.False(type.Scope.changeTracker.IsSet);
        CloseSelectedTab();
    }

    [Fact]
    public void FindAndFindAgainMoveToTheNextMatchOfAWord()
    {
        GridView view;
        OpenSampleClass(out view);
        string shown = ShownText(view);
        string word = "count";
        int first = shown.IndexOf(word);
        Assert.True(first >= 0 && shown.IndexOf(word, first + 1) > first);
        // Edit › Find, from the top of the view.
        Assert.Empty(Answer(word, delegate { CommandBase.Find.Invoke(); }));

        TextPosition[] match = view.SelectionTracker.GetRange();
        string[] lines = shown.Split('\n');
        Assert.Equal(word, lines[match[0].Row].Substring(match[0].Column, match[1].Column - match[0].Column));
        Assert.Equal(match[1].Column, view.Model.CaretColumn);

        // Edit › Find again: the next match lies after the first one.
        Assert.Empty(Answer(word, delegate { CommandBase.FindAgain.Invoke(); }));
        TextPosition[] next = view.SelectionTracker.GetRange();
        Assert.Equal(word, lines[next[0].Row].Substring(next[0].Column, word.Length));
        Assert.True(TextPosition.Less(match[0], next[0]));

        // A second Edit › Find, for another word, selects that word, also after a word not found.
        Assert.Equal(new object[] { Strings._397() }, Answer("missing", delegate { CommandBase.Find.Invoke(); }).ToArray());
        Assert.Empty(Answer("step", delegate { CommandBase.Find.Invoke(); }));
        TextPosition[] other = view.SelectionTracker.GetRange();
        Assert.Equal("step", lines[other[0].Row].Substring(other[0].Column, other[1].Column - other[0].Column));
        CloseSelectedTab();
    }

    /// <summary>
    /// Ctrl+End and Ctrl+Home, each followed by a wheel notch handled before the next paint, as
    /// when both wait in the queue: the wheel scrolls from where the key moved the view.
    /// </summary>
    [Fact]
    public void TheWheelAfterCtrlEndOrCtrlHomeScrollsFromThere()
    {
        GridView view;
        OpenSampleClass(out view);
        Action restore = ResizeWindow(500, 300);
        int lines = SystemInformation.MouseWheelScrollLines;
        int last = view.Model.LineCount - view.Model.VisibleRows;
        Assert.True(last > lines);

        Key(view, Keys.ControlKey);
        Key(view, Keys.End);
        view.MouseHandler.HandleMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
        Assert.Equal(last - lines, view.Model.FirstRow);
        Key(view, Keys.Home);
        view.MouseHandler.HandleMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
        view.KeyboardHandler.HandleKeyUp(Keys.ControlKey);
        Assert.Equal(lines, view.Model.FirstRow);

        restore();
        CloseSelectedTab();
    }

    [Fact]
    public void ClosingTheLastTabShowsThePlaceholderAndAnEmptyTextStillOpens()
    {
        GridView view;
        TreeItem type = OpenSampleClass(out view);
        // A tab for a text with no lines: the view gives the caret a row to rest on.
        CommandHub.AddNode(new CodeWriter(), type, type.Name, Options.Listing);
        GridView empty = CommandHub.Tabs.SelectedView();
        Assert.Equal(1, empty.Model.LineCount);
        empty.Refresh();
        Key(empty, Keys.Down);
        Key(empty, Keys.Enter);
        Pump(50);

        while (!CommandHub.Tabs.IsEmpty())
            CloseSelectedTab();
        Pump(50);
        Assert.Null(CommandHub.Tabs.SelectedView());
        Assert.IsType<SplashPanel>(DocumentTabHost.DocumentTabs.TabPages[0].Controls[0]);
        Assert.False(CommandBase.Copy.CheckItem.Enabled);
    }
}
