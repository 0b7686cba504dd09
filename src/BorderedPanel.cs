/*
 * Hosts a tree view inside a control that paints a sunken 3D border around it. Each resize keeps
 * the tree inset two pixels from every edge and repaints the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal class BorderedPanel : Control
{
	private ContextMenuTreeView tree;

	internal BorderedPanel(ContextMenuTreeView treeView)
	{
		InitializeStyles();
		base.ResizeRedraw = true;
		Dock = DockStyle.Fill;
		tree = treeView;
		base.Controls.Add(treeView);
	}

	private void InitializeStyles()
	{
		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(ControlStyles.DoubleBuffer, true);
		SetStyle(ControlStyles.Opaque, false);
		SetStyle(ControlStyles.ResizeRedraw, true);
		SetStyle(ControlStyles.Selectable, false);
		SetStyle(ControlStyles.UserMouse, false);
		SetStyle(ControlStyles.SupportsTransparentBackColor, true);
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		tree.Left = 2;
		tree.Top = 2;
		// Width minus 4 covers both 2-pixel insets: a 200-pixel panel gives a 196-pixel tree
		// starting at x 2.
		tree.Width = base.Width - 4;
		tree.Height = base.Height - 4;
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		Graphics graphics = e.Graphics;
		graphics.SmoothingMode = SmoothingMode.HighSpeed;
		graphics.PageUnit = GraphicsUnit.Pixel;
		ControlPaint.DrawBorder3D(graphics, base.DisplayRectangle, Border3DStyle.Sunken);
		base.OnPaint(e);
	}

	/// <summary>
	/// Left empty so no background fill is painted under the tree.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e)
	{
	}
}
