/*
 * Builds a small fixed dialog holding only a Close button. That button is both the accept and the
 * cancel button, so Enter, Esc and a click all close the dialog with DialogResult.Cancel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DisSharp
{
    /// <summary>
    /// The register window. What it held is not part of this source; no registration exists, so it
    /// is a plain dialog with nothing to enter, closed with its button (or Enter, Esc).
    /// </summary>
    public class RegisterForm : Form
    {
        private Button closeButton;
        private Container components = null;

        internal RegisterForm()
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
            this.closeButton = new Button();
            this.SuspendLayout();
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.FlatStyle = FlatStyle.System;
            this.closeButton.Location = new Point(224, 124);
            this.closeButton.Name = "Close";
            this.closeButton.Size = new Size(88, 28);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "Close";
            this.AcceptButton = this.closeButton;
            this.CancelButton = this.closeButton;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(320, 160);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "RegisterForm";
            this.ResumeLayout(false);
        }
    }
}
