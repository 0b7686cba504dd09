using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Fills its parent and shows the logo with an auto-sized label centered beneath it; ResizeRedraw
/// makes each resize repaint the whole panel.
/// </summary>
internal class SplashPanel : Control
{
	PictureBox m_logo;
	Label m_label;

	//--------------------------------------------------------------------
	// SplashPanel constructor.  Adds controls to the panel.
	//

	internal SplashPanel()
	{
		Dock = DockStyle.Fill;
		InitializeForm();

		// m_logo
		//
		m_logo = new PictureBox ();
		m_logo.SizeMode = PictureBoxSizeMode.AutoSize;
		m_logo.BorderStyle = BorderStyle.None;
		m_logo.Image = Resources.LoadBitmap("DisSharp.Logo.bmp");

		// m_label
		//
		m_label = new Label();
		m_label.AutoSize = true;
		// The label text or hidden state is set before the label is added, so the first layout
		// already sees the final label size.
		SetLabel();

		// SplashPanel
		//
		Controls.Add (m_logo);
		Controls.Add (m_label);
	}

	//--------------------------------------------------------------------
	// InitializeForm sets the styles so that we don't see flicker as we
	// move the mouse over the control.
	//

	private void InitializeForm()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.DoubleBuffer, true);
		SetStyle(ControlStyles.ResizeRedraw, true);
	}

	//--------------------------------------------------------------------
	// OnResize - centers the logo in view and puts the label below it.
	//

	protected override void OnResize (EventArgs e)
	{
		int remainder;

		// If the panel is narrower than the logo, Left is pinned to 0 instead of going negative.
		// Example: width 500 and logo 300 give Left 100.
		int span = Width - m_logo.Width;
		if (span <= 0) m_logo.Left = 0;
		else m_logo.Left = Math.DivRem(span, 2, out remainder);
		span = Height - m_logo.Height;
		if (span <= 0) m_logo.Top = 0;
		else m_logo.Top = Math.DivRem(span, 2, out remainder);
		// span is negative when the label is wider than the logo, so the label then starts left of
		// the logo. Example: logo 300 and label 100 give an offset of 100.
		span = m_logo.Width - m_label.Width;
		m_label.Left = m_logo.Left + Math.DivRem(span, 2, out remainder);
		// The label sits 10 pixels below the logo's bottom edge.
		m_label.Top = m_logo.Bottom + 10;
		base.OnResize(e);
	}

	/// <summary>
	/// Re-reads the trial setting and repaints.
	/// </summary>
	internal void RefreshTrialText()
	{
		SetLabel();
		Invalidate();
	}

	private void SetLabel()
	{
		// Sets the text only while AppSettings.dox is true; otherwise the label is hidden but
		// stays in Controls.
		if(AppSettings.dox)
		{
			m_label.Text = "Trial, full functional: File->Trial.";
			return;
		}

		m_label.Visible = false;
	}
}
