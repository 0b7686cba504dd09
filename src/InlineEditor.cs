using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class InlineEditor
{
	internal bool IsEditing;

	private KeyAwareTextBox textBox;

	private ProjectModule context;

	private GridView grid;

	private EditorView view;

	private CaretController caret;

	private GridLayout layout;

	private Timer timer;

	private VisualRun editedRun;

	/// <summary>
	/// The kind of listing of the view being edited.
	/// </summary>
	private Options options;

	internal InlineEditor(ProjectModule module, GridView gridView, Options listing)
	{
		IsEditing = false;
		context = module;
		grid = gridView;
		options = listing;
		textBox = new KeyAwareTextBox();
		textBox.Size = new Size(1, 1);
		textBox.Visible = false;
		textBox.BorderStyle = BorderStyle.Fixed3D;
		gridView.Controls.Add(textBox);
		textBox.LostFocus += OnLostFocus;
		textBox.AddEnterHandler(OnEnter);
		textBox.AddEscapeHandler(OnEscape);
		timer = new Timer();
		timer.Enabled = false;
		// The text box is shown on the next tick rather than at once, so it takes focus after the
		// current input has been handled.
		timer.Interval = 10;
		timer.Tick += OnTimerTick;
	}

	internal void Bind()
	{
		view = grid.Model;
		caret = grid.Selector;
		layout = grid.Layout;
	}

	internal void SetFont(Font font)
	{
		textBox.Font = font;
	}

	/// <summary>
	/// Opens the text box over the item under the caret when that item can be renamed; it is at
	/// least MinEditorLength cells wide and is shown on the next timer tick.
	/// </summary>
	internal void BeginEdit()
	{
		if (IsEditing)
		{
			return;
		}
		VisualRun run;
		try
		{
			run = view.GetCaretRun();
		}
		catch (LayoutException)
		{
			return;
		}
		if (!run.segment.IsEditable)
		{
			return;
		}
		editedRun = run;
		string text = run.segment.ToString();
		Rectangle cell = view.GetCellRectangle(run.StartColumn, view.CaretRow);
		int cells = Math.Max(text.Length, DisplayOptions.MinEditorLength) + 1;
		textBox.Text = text;
		// The box's own border and margin (3 pixels) sit left of and above the item's text.
		textBox.Location = new Point(cell.X + 5 - 3, layout.headerRect.Top + cell.Y - 3);
		textBox.Width = (int)Math.Ceiling(cells * layout.charWidth) + 6;
		textBox.SelectAll();
		caret.DestroyIfCreated();
		timer.Start();
	}

	private void OnTimerTick(object sender, EventArgs e)
	{
		timer.Stop();
		IsEditing = true;
		textBox.Visible = true;
		textBox.Focus();
	}

	/// <summary>
	/// Leaving the box cancels the edit; only Enter commits it.
	/// </summary>
	private void OnLostFocus(object sender, EventArgs e)
	{
		Cancel();
	}

	private void OnEnter(object sender, Keys key)
	{
		Commit();
	}

	private void OnEscape(object sender, Keys key)
	{
		Cancel();
	}

	private void Commit()
	{
		// The item validates and stores the name; the extent is then recomputed because line
		// lengths may change.
		editedRun.segment.Apply(context, textBox.Text);
		view.RecalculateExtent();
		EndEdit();
	}

	private void Cancel()
	{
		EndEdit();
	}

	/// <summary>
	/// Restores the grid caret and forces a full rebuild so the new text is laid out.
	/// </summary>
	private void EndEdit()
	{
		IsEditing = false;
		textBox.Visible = false;
		caret.CreateCaretIfNeeded();
		grid.InvalidateAll();
		grid.needsRebuild = true;
		grid.Focus();
	}
}
