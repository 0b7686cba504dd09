/*
 * Lays out the find dialog: a combo box for the term, three check boxes (whole word and match case
 * start checked, Reverse does not), a scope group, a direction group, and OK and Cancel buttons
 * that close it with their DialogResult. Each group's radio buttons exclude one another, so
 * callers learn the private choices from wholeText and searchDown being unchecked.
 */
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
    internal ComboBox findWhatBox;
    internal CheckBox matchWholeWord;
    internal CheckBox matchCase;
    internal CheckBox reverse;
    internal RadioButton wholeText;
    private RadioButton selectionOnly;
    internal CheckBox fromStart;
    internal RadioButton searchDown;
    private RadioButton searchUp;
    private Label findWhatLabel;
    private GroupBox scopeBox;
    private GroupBox directionBox;
    private Button okButton;
    private Button cancelButton;
    private Container components = null;

    internal SearchForm()
    {
      this.InitializeComponent();
    }

    /// <summary>"Find what" takes the keyboard focus each time the dialog opens.</summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // The Visible test leaves focus alone when the dialog hides. On each show, the caret goes to
      // the term box even when the form is reused.
      if (this.Visible)
        this.ActiveControl = this.findWhatBox;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.findWhatLabel = new Label();
      this.findWhatBox = new ComboBox();
      this.matchWholeWord = new CheckBox();
      this.matchCase = new CheckBox();
      this.reverse = new CheckBox();
      this.scopeBox = new GroupBox();
      this.wholeText = new RadioButton();
      this.selectionOnly = new RadioButton();
      this.fromStart = new CheckBox();
      this.directionBox = new GroupBox();
      this.searchDown = new RadioButton();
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
      this.findWhatBox.Location = new Point(88, 12);
      this.findWhatBox.Name = "findWhatBox";
      this.findWhatBox.Size = new Size(280, 21);
      this.findWhatBox.TabIndex = 0;
      this.matchWholeWord.Location = new Point(12, 44);
      this.matchWholeWord.Name = "matchWholeWord";
      this.matchWholeWord.Size = new Size(160, 20);
      this.matchWholeWord.TabIndex = 1;
      this.matchWholeWord.Text = "Match whole word";
      this.matchWholeWord.Checked = true;
      this.matchCase.Location = new Point(12, 66);
      this.matchCase.Name = "matchCase";
      this.matchCase.Size = new Size(160, 20);
      this.matchCase.TabIndex = 2;
      this.matchCase.Text = "Match case";
      this.matchCase.Checked = true;
      this.reverse.Location = new Point(12, 88);
      this.reverse.Name = "reverse";
      this.reverse.Size = new Size(160, 20);
      this.reverse.TabIndex = 3;
      this.reverse.Text = "Reverse";
      this.wholeText.Checked = true;
      this.wholeText.Location = new Point(8, 16);
      this.wholeText.Name = "wholeText";
      this.wholeText.Size = new Size(170, 20);
      this.wholeText.TabIndex = 0;
      this.wholeText.Text = "Whole text";
      this.selectionOnly.Location = new Point(8, 36);
      this.selectionOnly.Name = "selectionOnly";
      this.selectionOnly.Size = new Size(170, 20);
      this.selectionOnly.TabIndex = 1;
      this.selectionOnly.Text = "Selection only";
      this.fromStart.Location = new Point(8, 58);
      this.fromStart.Name = "fromStart";
      this.fromStart.Size = new Size(170, 20);
      this.fromStart.TabIndex = 2;
      this.fromStart.Text = "From the start";
      this.scopeBox.Controls.Add(this.wholeText);
      this.scopeBox.Controls.Add(this.selectionOnly);
      this.scopeBox.Controls.Add(this.fromStart);
      this.scopeBox.Location = new Point(184, 40);
      this.scopeBox.Name = "scopeBox";
      this.scopeBox.Size = new Size(184, 84);
      this.scopeBox.TabIndex = 4;
      this.scopeBox.TabStop = false;
      this.scopeBox.Text = "Search";
      this.searchDown.Checked = true;
      this.searchDown.Location = new Point(8, 16);
      this.searchDown.Name = "searchDown";
      this.searchDown.Size = new Size(80, 20);
      this.searchDown.TabIndex = 0;
      this.searchDown.Text = "Down";
      this.searchUp.Location = new Point(90, 16);
      this.searchUp.Name = "searchUp";
      this.searchUp.Size = new Size(80, 20);
      this.searchUp.TabIndex = 1;
      this.searchUp.Text = "Up";
      this.directionBox.Controls.Add(this.searchDown);
      this.directionBox.Controls.Add(this.searchUp);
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
      this.AcceptButton = this.okButton;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new Size(380, 222);
      this.Controls.Add(this.findWhatLabel);
      this.Controls.Add(this.findWhatBox);
      this.Controls.Add(this.matchWholeWord);
      this.Controls.Add(this.matchCase);
      this.Controls.Add(this.reverse);
      this.Controls.Add(this.scopeBox);
      this.Controls.Add(this.directionBox);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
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
