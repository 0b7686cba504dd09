using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Listing grid control; most handlers switch the global context to this view's module for their
/// duration and restore the previous one afterwards.
/// </summary>
internal class GridView : Control
{
    private const int WM_KEYDOWN = 0x100;
    private const int WM_KEYUP = 0x101;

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
    private ModuleContext2 context;
    private Timer gotoTimer;
    private ModuleContext2 previousContext;
    internal bool needsRebuild = true;
    internal int pendingIndex = -1;

    internal GridView(ModuleContext2 context, CodeWriter writer, Options options)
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

        Selector = new CaretController(this);
        Editor = new InlineEditor(context, this, options);
        KeyboardHandler = new KeyboardHandler(this);
        MouseHandler = new MouseHandler(this);
        Painter = new Painter(this);
        Layout = new GridLayout(this);
        Metrics = new FontMetrics(this);
        SelectionTracker = new SelectionTracker(this, writer);
        Model = new EditorView(this, writer);
        Commands = new CursorNavigator(this, writer);

        // Parts are bound only after all are created, since each Bind reads sibling fields from
        // this control that must already be set.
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
        ApplyFont();

        // A 10 ms one-shot timer that stops on its first tick, so a row stored in pendingIndex is
        // scrolled to after the control has been built.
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

    private void EnterContext()
    {
        previousContext = AppGlobals.CurrentContext;
        AppGlobals.SetContext(context);
    }

    private void LeaveContext()
    {
        AppGlobals.SetContext(previousContext);
    }

    internal void ApplyFont()
    {
        Font = new Font(DisplayOptions.TextFontName, DisplayOptions.TextFontSize);
        Editor.SetFont(Font);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        // Zeroing cachedExtent makes the next measurement recompute it for the new size.
        Metrics.cachedExtent = 0;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        EnterContext();
        base.OnPaint(e);
        Painter.PaintGrid(e);
        // Caret placement waits for a paint so it uses the metrics updated during PaintGrid.
        if (needsRebuild)
        {
            Selector.PlaceAtCaret();
            needsRebuild = false;
        }
        LeaveContext();
    }

    /// <summary>
    /// Left empty on purpose: Painter fills the background itself, which together with double
    /// buffering avoids flicker.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    internal void InvalidateAll()
    {
        Metrics.cachedExtent = 0;
        needsRebuild = true;
        Invalidate();
    }

    internal void InvalidateCell(int column, int row)
    {
        Metrics.cachedExtent = 0;
        Invalidate(Model.GetCellRectangle(column, row));
    }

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
        Selector.CreateCaretIfNeeded();
        KeyboardHandler.ResetModifiers();
        MouseHandler.ResetDrag();
        InvalidateAll();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        Selector.DestroyIfCreated();
        KeyboardHandler.ResetModifiers();
        MouseHandler.ResetDrag();
    }

    /// <summary>
    /// When a key is handled this returns early without calling LeaveContext, so the context stays
    /// switched.
    /// </summary>
    public override bool PreProcessMessage(ref Message msg)
    {
        EnterContext();
        if (msg.Msg == WM_KEYDOWN)
        {
            if (KeyboardHandler.HandleKeyDown((Keys)(int)msg.WParam))
                return true;
        }
        else if (msg.Msg == WM_KEYUP)
        {
            if (KeyboardHandler.HandleKeyUp((Keys)(int)msg.WParam))
                return true;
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
        Model.WriteTo(writer);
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
        if (pendingIndex != -1)
            GoToRow(pendingIndex);
    }
}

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

    internal void PaintGrid(PaintEventArgs e)
    {
        graphics = e.Graphics;
        graphics.SmoothingMode = SmoothingMode.HighSpeed;
        graphics.PageUnit = GraphicsUnit.Pixel;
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
        using (Brush background = new SolidBrush(ColorSettings.GetColor(2)))
        {
            graphics.FillRectangle(background, layout.headerRect);
        }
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
                VisualRun run = line.GetRun(i);
                using (Brush brush = new SolidBrush(ColorSettings.GetColor(run.Kind)))
                {
                    var bounds = new RectangleF(run.X + 5, top, run.text.Length * layout.charWidth + 0.5f, layout.rowHeight);
                    graphics.DrawString(run.text, owner.Font, brush, bounds, StringFormat.GenericTypographic);
                }
            }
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
        layout.charWidth = g.MeasureString("W", owner.Font, int.MaxValue, StringFormat.GenericTypographic).Width;
        layout.rowHeight = (int)owner.Font.GetHeight(g);
    }
}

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
