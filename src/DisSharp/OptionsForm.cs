/*
 * Lays out the options dialog: a property grid filling the form, a Defaults button at the lower
 * left, and OK and Cancel at the lower right. OK and Cancel close the dialog with their
 * DialogResult and also answer Enter and Esc. Defaults overwrites the values of the object being
 * edited while the dialog stays open.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DisSharp
{
    /// <summary>
    /// The options dialog: a property grid over an OptionsObject, closed with OK or Cancel. The
    /// caller applies the object only when ShowDialog returns OK. Defaults puts the default layout,
    /// font and colour values into the object being edited.
    /// </summary>
    public class OptionsForm : Form
    {
        internal PropertyGrid PropertyGrid;
        private Button defaultsButton;
        private Button okButton;
        private Button cancelButton;
        private Container components = null;

        internal OptionsForm()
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
            this.PropertyGrid = new PropertyGrid();
            this.defaultsButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.PropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.PropertyGrid.Location = new Point(8, 8);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.Size = new Size(376, 400);
            this.PropertyGrid.TabIndex = 0;
            this.PropertyGrid.ToolbarVisible = false;
            this.defaultsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.defaultsButton.FlatStyle = FlatStyle.System;
            this.defaultsButton.Location = new Point(8, 420);
            this.defaultsButton.Name = "Defaults";
            this.defaultsButton.Size = new Size(88, 28);
            this.defaultsButton.TabIndex = 3;
            this.defaultsButton.Text = "Defaults";
            this.defaultsButton.Click += new System.EventHandler(this.OnDefaults);
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatStyle = FlatStyle.System;
            this.okButton.Location = new Point(200, 420);
            this.okButton.Name = "Ok";
            this.okButton.Size = new Size(88, 28);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "Ok";
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.System;
            this.cancelButton.Location = new Point(296, 420);
            this.cancelButton.Name = "Cancel";
            this.cancelButton.Size = new Size(88, 28);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(392, 456);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.defaultsButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
        }

        private void OnDefaults(object sender, System.EventArgs e)
        {
            OptionsObject options = (OptionsObject)this.PropertyGrid.SelectedObject;
            DisplayOptions.ApplyDefaultOptions(options);
            ColorSettings.LoadColorsFromOptions(options);
            // Refresh makes the grid reread the property values just changed in the object.
            this.PropertyGrid.Refresh();
        }
    }
}
