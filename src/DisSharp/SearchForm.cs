using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DisSharp
{
  /// <summary>
  /// The find dialog SearchCommands shows over a rich text view: the term with its history, whole
  /// word, match case and reverse, where to search (the whole text or the selection; from the
  /// start or from the caret) and the direction for find-previous.
  /// </summary>
  public class SearchForm : Form
  {
    internal ComboBox cyk;
    internal CheckBox cyn;
    internal CheckBox cym;
    internal CheckBox cyr;
    internal RadioButton cyp;
    private RadioButton selectionOnly;
    internal CheckBox _5;
    internal RadioButton _4;
    private RadioButton searchUp;
    private Label findWhatLabel;
    private GroupBox scopeBox;
    private GroupBox directionBox;
    private Button okButton;
    private Button cancelButton;
    private Container components = (Container) null;

    internal SearchForm()
    {
      this.InitializeComponent();
    }

    /// <summary>"Find what" takes the keyboard focus each time the dialog opens.</summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (this.Visible)
        this.ActiveControl = (Control) this.cyk;
    }

    protected override void Dispose(bool x)
    {
      if (x && this.components != null)
        this.components.Dispose();
      base.Dispose(x);
    }

    private void InitializeComponent()
    {
      this.findWhatLabel = new Label();
      this.cyk = new ComboBox();
      this.cyn = new CheckBox();
      this.cym = new CheckBox();
      this.cyr = new CheckBox();
      this.scopeBox = new GroupBox();
      this.cyp = new RadioButton();
      this.selectionOnly = new RadioButton();
      this._5 = new CheckBox();
      this.directionBox = new GroupBox();
      this._4 = new RadioButton();
      this.searchUp = new RadioButton();
      this.okButton = new Button();
      this.cancelButton = new Button();
      this.scopeBox.SuspendLayout();
      this.directionBox.SuspendLayout();
      this.SuspendLayout();
      this.findWhatLabel.Location = new Point(12, 15);
      this.findWhatLabel.Name = "findWhatLabel";
      this.findWhatLabel.Size = new Size(72, 20);
      this.findWhatLabel.Text = "Find what:";
      this.cyk.Location = new Point(88, 12);
      this.cyk.Name = "cyk";
      this.cyk.Size = new Size(280, 21);
      this.cyk.TabIndex = 0;
      this.cyn.Location = new Point(12, 44);
      this.cyn.Name = "cyn";
      this.cyn.Size = new Size(160, 20);
      this.cyn.TabIndex = 1;
      this.cyn.Text = "Match whole word";
      this.cyn.Checked = true;
      this.cym.Location = new Point(12, 66);
      this.cym.Name = "cym";
      this.cym.Size = new Size(160, 20);
      this.cym.TabIndex = 2;
      this.cym.Text = "Match case";
      this.cym.Checked = true;
      this.cyr.Location = new Point(12, 88);
      this.cyr.Name = "cyr";
      this.cyr.Size = new Size(160, 20);
      this.cyr.TabIndex = 3;
      this.cyr.Text = "Reverse";
      this.cyp.Checked = true;
      this.cyp.Location = new Point(8, 16);
      this.cyp.Name = "cyp";
      this.cyp.Size = new Size(170, 20);
      this.cyp.TabIndex = 0;
      this.cyp.Text = "Whole text";
      this.selectionOnly.Location = new Point(8, 36);
      this.selectionOnly.Name = "selectionOnly";
      this.selectionOnly.Size = new Size(170, 20);
      this.selectionOnly.TabIndex = 1;
      this.selectionOnly.Text = "Selection only";
      this._5.Location = new Point(8, 58);
      this._5.Name = "_5";
      this._5.Size = new Size(170, 20);
      this._5.TabIndex = 2;
      this._5.Text = "From the start";
      this.scopeBox.Controls.Add((Control) this.cyp);
      this.scopeBox.Controls.Add((Control) this.selectionOnly);
      this.scopeBox.Controls.Add((Control) this._5);
      this.scopeBox.Location = new Point(184, 40);
      this.scopeBox.Name = "scopeBox";
      this.scopeBox.Size = new Size(184, 84);
      this.scopeBox.TabIndex = 4;
      this.scopeBox.TabStop = false;
      this.scopeBox.Text = "Search";
      this._4.Checked = true;
      this._4.Location = new Point(8, 16);
      this._4.Name = "_4";
      this._4.Size = new Size(80, 20);
      this._4.TabIndex = 0;
      this._4.Text = "Down";
      this.searchUp.Location = new Point(90, 16);
      this.searchUp.Name = "searchUp";
      this.searchUp.Size = new Size(80, 20);
      this.searchUp.TabIndex = 1;
      this.searchUp.Text = "Up";
      this.directionBox.Controls.Add((Control) this._4);
      this.directionBox.Controls.Add((Control) this.searchUp);
      this.directionBox.Location = new Point(184, 128);
      this.directionBox.Name = "directionBox";
      this.directionBox.Size = new Size(184, 44);
      this.directionBox.TabIndex = 5;
      this.directionBox.TabStop = false;
      this.directionBox.Text = "Direction";
      this.okButton.DialogResult = DialogResult.OK;
      this.okButton.FlatStyle = FlatStyle.System;
      this.okButton.Location = new Point(196, 184);
      this.okButton.Name = "okButton";
      this.okButton.Size = new Size(80, 26);
      this.okButton.TabIndex = 6;
      this.okButton.Text = "Ok";
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.FlatStyle = FlatStyle.System;
      this.cancelButton.Location = new Point(288, 184);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new Size(80, 26);
      this.cancelButton.TabIndex = 7;
      this.cancelButton.Text = "Cancel";
      this.AcceptButton = (IButtonControl) this.okButton;
      this.CancelButton = (IButtonControl) this.cancelButton;
      this.ClientSize = new Size(380, 222);
      this.Controls.Add((Control) this.findWhatLabel);
      this.Controls.Add((Control) this.cyk);
      this.Controls.Add((Control) this.cyn);
      this.Controls.Add((Control) this.cym);
      this.Controls.Add((Control) this.cyr);
      this.Controls.Add((Control) this.scopeBox);
      this.Controls.Add((Control) this.directionBox);
      this.Controls.Add((Control) this.okButton);
      this.Controls.Add((Control) this.cancelButton);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SearchForm";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = Strings.FindText();
      this.scopeBox.ResumeLayout(false);
      this.directionBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
