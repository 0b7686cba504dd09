/*
 * Modal dialog that shows a list of strings under a given title, with an OK button that closes it
 * with DialogResult.OK when it is shown through ShowDialog.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DisSharp
{
  public class ListForm : Form
  {
    private Button okButton;
    internal ListBox listBox;
    private Container components = null;

    internal ListForm()
    {
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.okButton = new Button();
      this.listBox = new ListBox();
      this.SuspendLayout();
      this.okButton.DialogResult = DialogResult.OK;
      this.okButton.FlatStyle = FlatStyle.System;
      this.okButton.Location = new Point(80, 136);
      this.okButton.Name = "Ok";
      this.okButton.Size = new Size(96, 32);
      this.okButton.TabIndex = 3;
      this.okButton.Text = "Ok";
      this.listBox.ItemHeight = 16;
      this.listBox.Location = new Point(24, 16);
      this.listBox.Name = "ListBox";
      this.listBox.Size = new Size(208, 100);
      this.listBox.TabIndex = 4;
      this.AutoScaleBaseSize = new Size(6, 16);
      this.ClientSize = new Size(256, 184);
      this.Controls.Add(this.listBox);
      this.Controls.Add(this.okButton);
      this.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ListForm";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Title";
      this.ResumeLayout(false);
    }

    internal void Populate(ArrayList entries, string title)
    {
      this.Text = title;
      this.listBox.Items.Clear();
      // Each entry is cast to string, so an entry of any other type throws InvalidCastException.
      for (int index = 0; index < entries.Count; ++index)
        this.listBox.Items.Add((string) entries[index]);
      // An empty list leaves nothing selected.
      if (this.listBox.Items.Count > 0)
        this.listBox.SelectedIndex = 0;
    }
  }
}
