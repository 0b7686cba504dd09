/*
 * Draws a scrollable grid of text cells in a Windows Forms control and routes its keyboard, mouse,
 * focus and scroll events to helper objects. GridView creates every helper first and only then has
 * each one bind to the others through its fields, so all helpers exist before any binding runs.
 * Event handlers run between EnterContext and LeaveContext, which make the view's module the
 * current project. Painting goes through Painter, which first asks FontMetrics to redo the layout
 * when cachedExtent is 0. OnResize, InvalidateAll and InvalidateCell clear it, so the next paint
 * measures the font, sizes the scroll bars and rebuilds the selection rectangles before drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

internal class GridView : Control
{
    /// <summary>
    /// Win32 message numbers for key press, key release and paint, matched in WndProc and
    /// PreProcessMessage.
    /// </summary>
    private const int WM_KEYDOWN = 0x100;
    private const int WM_KEYUP = 0x101;
    private const int WM_PAINT = 0xF;

    internal VScrollBar VerticalScroll;
    internal HScrollBar HorizontalScroll;
    internal CaretController Selector;
    internal InlineEditor Editor;
    internal KeyboardHandler KeyboardHandler;
    internal MouseHandler MouseHandler;
    internal Painter Painter;
    internal new GridLayout Layout;
    internal FontMetrics Metrics;
    internal SelectionTracker SelectionTracker;
    internal EditorView Model;
    internal CursorNavigator Commands;
    private RtfView searchText;
    private ProjectModule context;
    private Timer gotoTimer;
    private ProjectModule previousContext;
    /// <summary>
    /// Set by InvalidateAll; the next paint places the caret again after the layout is redone, then
    /// clears it.
    /// </summary>
    internal bool needsRebuild = true;
    /// <summary>
    /// Row to scroll to when the one-shot timer fires; -1 means none.
    /// </summary>
    internal int pendingIndex = -1;
    /// <summary>
    /// True only while OnPaint runs, so WndProc can drop a paint message that arrives inside it.
    /// </summary>
    private bool painting;

    internal GridView(ProjectModule context, CodeWriter writer, Options options)
    {
        this.context = context;
        ConfigureStyles();
        Dock = DockStyle.Fill;
        ResizeRedraw = true;
        Visible = true;
        Enabled = true;

        VerticalScroll = new VScrollBar();
        HorizontalScroll = new HScrollBar();
        VerticalScroll.Visible = false;
        HorizontalScroll.Visible = false;
        Controls.AddRange(new Control[] { VerticalScroll, HorizontalScroll });
        VerticalScroll.ValueChanged += OnVerticalValueChanged;
        HorizontalScroll.ValueChanged += OnHorizontalValueChanged;

        // Metrics comes first: creating the handle (CaretController) can already raise OnResize,
        // which clears Metrics.cachedExtent.
        Metrics = new FontMetrics(this);
        Selector = new CaretController(this);
        Editor = new InlineEditor(context, this, options);
        KeyboardHandler = new KeyboardHandler(this);
        MouseHandler = new MouseHandler(this);
        Painter = new Painter(this);
        Layout = new GridLayout(this);
        SelectionTracker = new SelectionTracker(this, writer);
        Model = new EditorView(this, writer);
        Commands = new CursorNavigator(this, writer);
        searchText = new RtfView(this, writer);

        // Binding comes after all constructions because each Bind method copies sibling helpers
        // from this control's fields, which would still be null if copied earlier.
        Selector.Attach();
        Editor.Bind();
        KeyboardHandler.BindControls();
        MouseHandler.BindControls();
        Painter.BindParts();
        Layout.BindScrollBars();
        Metrics.BindLayout();
        SelectionTracker.BindDependencies();
        Model.BindControls();
        Commands.Bind();
        // Comes after binding because it also hands the font to the inline editor.
        ApplyFont();

        // One-shot: the first tick, once messages are processed, stops the timer and applies
        // pendingIndex.
        gotoTimer = new Timer();
        gotoTimer.Interval = 10;
        gotoTimer.Enabled = true;
        gotoTimer.Tick += OnGotoTimerTick;
    }

    private void ConfigureStyles()
    {
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.Opaque, false);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.Selectable, true);
        SetStyle(ControlStyles.UserMouse, true);
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    }

    /// <summary>
    /// Makes this view's module the current project and keeps the one current before, so
    /// LeaveContext can restore it.
    /// </summary>
    private void EnterContext()
    {
        previousContext = AppGlobals.Project;
        AppGlobals.SetProject(context);
    }

    private void LeaveContext()
    {
        AppGlobals.SetProject(previousContext);
    }

    internal void ApplyFont()
    {
        Font = new Font(DisplayOptions.TextFontName, DisplayOptions.TextFontSize);
        Editor.SetFont(Font);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        // Zero makes the next UpdateMetrics recompute cell counts and scroll bars for the new
        // size.
        Metrics.cachedExtent = 0;
        Invalidate();
    }

    /// <summary>
    /// Two cases of Mono: hiding a scroll bar while PaintGrid runs paints the view again at once,
    /// and the end of that inner paint frees the drawing surface the outer one still uses, so it is
    /// skipped; and key releases come here without PreProcessMessage, so they are handled as there.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WM_PAINT && painting)
            return;
        if (m.Msg == WM_KEYUP)
        {
            EnterContext();
            bool handled = KeyboardHandler.HandleKeyUp((Keys)(int)m.WParam);
            LeaveContext();
            if (handled)
                return;
        }
        base.WndProc(ref m);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        painting = true;
        EnterContext();
        base.OnPaint(e);
        Painter.PaintGrid(e);
        if (needsRebuild)
        {
            // Runs after PaintGrid has redone the layout, so the caret is placed with the new cell
            // size and scroll origin.
            Selector.PlaceAtCaret();
            needsRebuild = false;
        }
        LeaveContext();
        painting = false;
    }

    /// <summary>
    /// Left empty so the background is not erased before PaintGrid, which draws the border and
    /// fills the text area itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    internal void InvalidateAll()
    {
        // Forces a full new layout and caret placement at the next paint, then repaints the whole
        // control.
        Metrics.cachedExtent = 0;
        needsRebuild = true;
        Invalidate();
    }

    internal void InvalidateCell(int column, int row)
    {
        // Clearing the extent still makes the next paint lay out everything; only the repainted
        // area is limited to the cell's rectangle.
        Metrics.cachedExtent = 0;
        Invalidate(Model.GetCellRectangle(column, row));
    }

    /// <summary>
    /// Also raised when code sets the bar's Value, as the keyboard and mouse handlers do. The model
    /// follows the new bar position and the view repaints.
    /// </summary>
    private void OnVerticalValueChanged(object sender, EventArgs e)
    {
        EnterContext();
        Model.OnVerticalScroll();
        InvalidateAll();
        LeaveContext();
    }

    private void OnHorizontalValueChanged(object sender, EventArgs e)
    {
        EnterContext();
        Model.OnHorizontalScroll();
        InvalidateAll();
        LeaveContext();
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // The caret exists only while the view has focus. Modifier and drag state are cleared
        // because a release that happened while focus was elsewhere never reached this view.
        Selector.CreateCaretIfNeeded();
        KeyboardHandler.ResetModifiers();
        MouseHandler.ResetDrag();
        InvalidateAll();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        // Mirrors OnGotFocus: the caret is removed when focus leaves.
        Selector.DestroyIfCreated();
        KeyboardHandler.ResetModifiers();
        MouseHandler.ResetDrag();
    }

    /// <summary>
    /// A key the keyboard handler takes stops here; any other goes on to the usual handling.
    /// </summary>
    public override bool PreProcessMessage(ref Message msg)
    {
        // The context is restored on every return path, before base handling runs.
        EnterContext();
        if (msg.Msg == WM_KEYDOWN)
        {
            if (KeyboardHandler.HandleKeyDown((Keys)(int)msg.WParam))
            {
                LeaveContext();
                return true;
            }
        }
        else if (msg.Msg == WM_KEYUP)
        {
            if (KeyboardHandler.HandleKeyUp((Keys)(int)msg.WParam))
            {
                LeaveContext();
                return true;
            }
        }
        LeaveContext();
        return base.PreProcessMessage(ref msg);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        EnterContext();
        base.OnMouseDown(e);
        MouseHandler.HandleMouseDown(e);
        LeaveContext();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        EnterContext();
        base.OnMouseUp(e);
        MouseHandler.HandleMouseUp(e);
        LeaveContext();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        EnterContext();
        base.OnMouseMove(e);
        MouseHandler.HandleMouseDrag(e);
        LeaveContext();
    }

    protected override void OnDoubleClick(EventArgs e)
    {
        EnterContext();
        base.OnDoubleClick(e);
        MouseHandler.HandleDoubleClick();
        LeaveContext();
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        EnterContext();
        base.OnMouseWheel(e);
        MouseHandler.HandleMouseWheel(e);
        LeaveContext();
    }

    internal bool HasSelection()
    {
        return SelectionTracker.HasSelection();
    }

    internal void ClearSelection()
    {
        EnterContext();
        SelectionTracker.ApplySelection();
        LeaveContext();
    }

    internal void SelectAll()
    {
        EnterContext();
        SelectionTracker.BeginSelectAll();
        LeaveContext();
    }

    internal void Export(StreamWriter writer)
    {
        EnterContext();
        // Writes the model's text to the stream with this view's module current.
        Model.WriteTo(writer);
        LeaveContext();
    }

    /// <summary>
    /// The view's text and selection as rich text for the find dialog; the same object on each
    /// call, so a search can go on in the view it began in.
    /// </summary>
    internal RtfView SearchText()
    {
        EnterContext();
        searchText.Fill();
        LeaveContext();
        return searchText;
    }

    internal void SelectText(int column, int row, int length)
    {
        EnterContext();
        SelectionTracker.SelectRange(column, row, length);
        LeaveContext();
    }

    internal void GoToRow(int row)
    {
        EnterContext();
        Model.GoToRow(row);
        LeaveContext();
    }

    private void OnGotoTimerTick(object sender, EventArgs e)
    {
        gotoTimer.Stop();
        // At -1 the view stays where it is.
        if (pendingIndex != -1)
            GoToRow(pendingIndex);
    }
}

/// <summary>
/// Holds no layout of its own; after BindParts it reads geometry from GridLayout and rows from
/// EditorView.
/// </summary>
internal class Painter
{
    private GridView owner;
    private CaretController caret;
    private FontMetrics metrics;
    private GridLayout layout;
    private EditorView view;
    private SelectionTracker selection;
    private Graphics graphics;

    internal Painter(GridView owner)
    {
        this.owner = owner;
    }

    internal void BindParts()
    {
        caret = owner.Selector;
        metrics = owner.Metrics;
        layout = owner.Layout;
        view = owner.Model;
        selection = owner.SelectionTracker;
    }

    /// <summary>
    /// Draws border, background, selection highlight and then text, in that order, so later layers
    /// cover earlier ones.
    /// </summary>
    internal void PaintGrid(PaintEventArgs e)
    {
        graphics = e.Graphics;
        graphics.SmoothingMode = SmoothingMode.HighSpeed;
        graphics.PageUnit = GraphicsUnit.Pixel;
        // May rebuild the whole layout first, so the rectangles used below match the current size
        // and font.
        metrics.UpdateMetrics(graphics);
        DrawBorder();
        FillBackground();
        DrawSelection();
        DrawText();
    }

    private void DrawBorder()
    {
        ControlPaint.DrawBorder3D(graphics, layout.borderRect, Border3DStyle.Sunken);
    }

    private void FillBackground()
    {
        // Fills the text area left after the scroll bars, the layout's headerRect, with a
        // configured color.
        using (Brush background = new SolidBrush(ColorSettings.GetColor(2)))
        {
            graphics.FillRectangle(background, layout.headerRect);
        }
        // The corner to the right of the text area and below it, one bar wide and one bar high, is
        // filled only when both bars are shown and meet there.
        if (layout.hasFocusFrame)
        {
            using (Brush footer = new SolidBrush(SystemColors.Control))
            {
                graphics.FillRectangle(footer, layout.footerRect);
            }
        }
    }

    private void DrawSelection()
    {
        // isActive and hitRegions are refreshed by UpdateHitRegions, which sizes hitRegions and
        // rowRects to one entry per visible row.
        if (!selection.isActive)
            return;

        using (Brush highlight = new SolidBrush(ColorSettings.GetColor(9)))
        {
            for (int row = 0; row < view.VisibleRows; row++)
            {
                if (selection.hitRegions[row].Selected)
                    graphics.FillRectangle(highlight, layout.rowRects[row]);
            }
        }
    }

    private void DrawText()
    {
        int top = layout.headerRect.Y;
        for (int row = 0; row < view.VisibleRows; row++)
        {
            VisualLine line = view.GetLine(row);
            for (int i = 0; i < line.RunCount; i++)
            {
                VisualRun run = line[i];
                using (Brush brush = new SolidBrush(ColorSettings.GetColor(run.Kind)))
                {
                    // Text starts 5 pixels in from the run's X, the same offset SelectionTracker
                    // uses for highlights. The width is the run's cell count times the cell width
                    // plus half a pixel, e.g. 6 cells at 8.0 gives 48.5.
                    var bounds = new RectangleF(run.X + 5, top, run.text.Length * layout.charWidth + 0.5f, layout.rowHeight);
                    graphics.DrawString(run.text, owner.Font, brush, bounds, StringFormat.GenericTypographic);
                }
            }
            // Rows are stacked at a whole-pixel pitch from the top of the text area.
            top += layout.rowHeight;
        }
    }
}

internal partial class FontMetrics
{
    private GridView owner;
    private GridLayout layout;
    private EditorView view;
    private SelectionTracker selection;
    private bool needsMeasure;

    internal FontMetrics(GridView owner)
    {
        cachedExtent = 0;
        needsMeasure = true;
        this.owner = owner;
    }

    internal void BindLayout()
    {
        layout = owner.Layout;
        view = owner.Model;
        selection = owner.SelectionTracker;
    }

    internal void MeasureFont(Graphics g)
    {
        // The width of W, measured without the default padding, is taken as the width of every
        // cell. The row height drops the fraction of the font height.
        layout.charWidth = g.MeasureString("W", owner.Font, int.MaxValue, StringFormat.GenericTypographic).Width;
        layout.rowHeight = (int)owner.Font.GetHeight(g);
    }

    /// <summary>
    /// The horizontal extent (in cells) the layout was last computed for; 0 asks for a new layout.
    /// </summary>
    internal int cachedExtent;

    private const int BorderWidth = 2;

    /// <summary>
    /// Recomputes, when cachedExtent was cleared, the font cell size, the text area, the scroll bars
    /// and the visible cell counts, then lays out the visible rows and the selection.
    /// </summary>
    internal void UpdateMetrics(Graphics g)
    {
        // A non-zero extent means the layout is still current, so most paints skip all the work
        // below.
        if (cachedExtent != 0)
            return;
        // Measured on every new layout, since ApplyFont may have changed the font.
        MeasureFont(g);
        needsMeasure = false;

        Rectangle client = owner.ClientRectangle;
        Rectangle inner = Rectangle.Inflate(client, -BorderWidth, -BorderWidth);
        int barWidth = SystemInformation.VerticalScrollBarWidth;
        int barHeight = SystemInformation.HorizontalScrollBarHeight;

        // A bar takes room from the other direction, so the need for each is settled twice.
        bool needVertical = false;
        bool needHorizontal = false;
        // E.g. an inner area 400 by 200, cells 8 by 20, a 17-pixel bar, 12 lines of at most 48
        // cells. Pass one gives 49 columns and 10 rows, so a vertical bar is needed. Pass two
        // narrows the width to 383, which gives 47 columns, so 48 cells now need a horizontal bar
        // too.
        for (int pass = 0; pass < 2; pass++)
        {
            int width = inner.Width - (needVertical ? barWidth : 0);
            int height = inner.Height - (needHorizontal ? barHeight : 0);
            // Five pixels are kept for the left text margin; Max keeps at least one column and one
            // row in a very small window.
            view.VisibleColumns = Math.Max(1, (int)((width - 5) / layout.charWidth));
            view.VisibleRows = Math.Max(1, height / layout.rowHeight);
            needVertical = view.LineCount > view.VisibleRows;
            needHorizontal = view.MaxLineWidth > view.VisibleColumns;
        }

        layout.borderRect = client;
        layout.contentRect = inner;
        // The text area is what remains inside the border after the shown bars.
        layout.headerRect = new Rectangle(inner.Left, inner.Top,
            Math.Max(0, inner.Width - (needVertical ? barWidth : 0)),
            Math.Max(0, inner.Height - (needHorizontal ? barHeight : 0)));
        layout.hasFocusFrame = needVertical && needHorizontal;
        layout.footerRect = new Rectangle(layout.headerRect.Right, layout.headerRect.Bottom, barWidth, barHeight);

        // The origin is pulled back so the last page stays full and the bars accept it.
        int lastRow = Math.Max(0, view.LineCount - view.VisibleRows);
        int lastColumn = Math.Max(0, view.MaxLineWidth - view.VisibleColumns);
        // E.g. 12 lines with 10 visible rows give lastRow 2, so an origin of 5 becomes 2.
        if (view.FirstRow > lastRow)
            view.FirstRow = lastRow;
        if (view.FirstColumn > lastColumn)
            view.FirstColumn = lastColumn;

        ScrollBar vertical = layout.VerticalScroll;
        vertical.Bounds = new Rectangle(layout.headerRect.Right, inner.Top, barWidth, layout.headerRect.Height);
        vertical.Minimum = 0;
        // With Maximum at LineCount - 1 and LargeChange at VisibleRows, the largest value a user
        // can reach is LineCount - VisibleRows, the same lastRow as above.
        vertical.Maximum = Math.Max(0, view.LineCount - 1);
        vertical.SmallChange = 1;
        vertical.LargeChange = view.VisibleRows;
        vertical.Visible = needVertical;

        ScrollBar horizontal = layout.HorizontalScroll;
        horizontal.Bounds = new Rectangle(inner.Left, layout.headerRect.Bottom, layout.headerRect.Width, barHeight);
        horizontal.Minimum = 0;
        horizontal.Maximum = Math.Max(0, view.MaxLineWidth - 1);
        horizontal.SmallChange = 1;
        horizontal.LargeChange = view.VisibleColumns;
        horizontal.Visible = needHorizontal;

        // At least 1, so an empty text still marks the layout as current.
        cachedExtent = Math.Max(1, view.MaxLineWidth);
        // The visible lines and the selection rectangles depend on the counts just set, so they
        // are redone last.
        view.Redraw();
        selection.UpdateHitRegions();
    }
}

/// <summary>
/// Pixel geometry shared by the painter, the metrics and the selection: FontMetrics.UpdateMetrics
/// writes the rectangles and cell size, and SelectionTracker writes rowRects.
/// </summary>
internal class GridLayout
{
    internal VScrollBar VerticalScroll;
    internal HScrollBar HorizontalScroll;
    internal bool hasFocusFrame;
    internal bool showHeader;
    internal bool showFooter;
    internal float charWidth;
    internal int rowHeight;
    internal Rectangle borderRect;
    internal Rectangle contentRect;
    internal Rectangle headerRect;
    internal Rectangle footerRect;
    internal Rectangle cornerRect;
    internal Rectangle resizeRect;
    private GridView owner;
    /// <summary>
    /// Start empty, so readers see zero rows until the first layout.
    /// </summary>
    internal Rectangle[] columnRects = new Rectangle[0];
    internal Rectangle[] rowRects = new Rectangle[0];

    internal GridLayout(GridView owner)
    {
        this.owner = owner;
    }

    internal void BindScrollBars()
    {
        VerticalScroll = owner.VerticalScroll;
        HorizontalScroll = owner.HorizontalScroll;
    }
}
