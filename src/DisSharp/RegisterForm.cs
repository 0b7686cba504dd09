using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DisSharp
{
    /// <summary>
    /// The register window. What it held is not part of this source; no registration exists, so it
    /// is a plain dialog with nothing to enter.
    /// </summary>
    public class RegisterForm : Form
    {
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
            this.SuspendLayout();
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(320, 160);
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
