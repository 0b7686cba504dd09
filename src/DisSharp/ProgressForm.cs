/*
 * Builds a fixed progress window with no control box, so Cancel or Esc is its only control. The
 * button sets Cancelled for a caller that polls it. StartProgress sets the bar's range and
 * starting value, and SetProgress moves the bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DisSharp
{
  /// <summary>
  /// Progress window of a long decompile run (DecompileQueue): a caption, a progress bar and a
  /// Cancel button. The caller polls Cancelled between steps; Cancel sets it.
  /// </summary>
  public class ProgressForm : Form
  {
    private ProgressBar progressBar;
    private Button cancelButton;
    private Container components = null;
    internal bool Cancelled;

    internal ProgressForm(string title)
    {
      this.InitializeComponent();
      this.Text = title;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.progressBar = new ProgressBar();
      this.cancelButton = new Button();
      this.SuspendLayout();
      this.progressBar.Location = new Point(16, 16);
      this.progressBar.Name = "ProgressBar";
      this.progressBar.Size = new Size(288, 24);
      this.progressBar.TabIndex = 0;
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.FlatStyle = FlatStyle.System;
      this.cancelButton.Location = new Point(112, 56);
      this.cancelButton.Name = "Cancel";
      this.cancelButton.Size = new Size(96, 28);
      this.cancelButton.TabIndex = 1;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.Click += new EventHandler(this.OnCancel);
      this.AutoScaleBaseSize = new Size(5, 13);
      this.CancelButton = this.cancelButton;
      this.ClientSize = new Size(320, 96);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.cancelButton);
      this.ControlBox = false;
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ProgressForm";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "ProgressForm";
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Starts the bar at value of a range 0..maximum.
    /// </summary>
    internal void StartProgress(int value, int maximum)
    {
      // Maximum is set before Value so the new value is checked against the new range. A value
      // outside 0..maximum makes ProgressBar throw.
      this.progressBar.Minimum = 0;
      this.progressBar.Maximum = maximum;
      this.progressBar.Value = value;
    }

    internal void SetProgress(int value)
    {
      // value must stay within the range set by StartProgress.
      this.progressBar.Value = value;
    }

    private void OnCancel(object sender, EventArgs e)
    {
      // Only the flag is set here, so the run stops when the caller next checks it.
      this.Cancelled = true;
    }
  }
}
