using System.IO;
using System.Windows.Forms;

/// <summary>
/// The open-file dialog. Kind 0 asks for an assembly, any other kind for a project; each
/// starts in the folder last used for its kind (ProductInfo keeps both).
/// </summary>
internal class FileChooser
{
    private OpenFileDialog dialog;
    private int kind;

    internal FileChooser(int kind)
    {
        this.kind = kind;
        dialog = new OpenFileDialog();
        dialog.CheckFileExists = true;
    }

    internal string SelectedPath()
    {
        return dialog.FileName;
    }

    /// <summary>
    /// With a positive rememberFolder the folder of the chosen file is remembered for the next time.
    /// </summary>
    internal DialogResult Show(int rememberFolder)
    {
        dialog.InitialDirectory = kind == 0 ? ProductInfo.FirstFolder : ProductInfo.SecondFolder;
        DialogResult result = dialog.ShowDialog();
        if (rememberFolder > 0 && result == DialogResult.OK)
        {
            string folder = Path.GetDirectoryName(dialog.FileName);
            if (kind == 0)
            {
                ProductInfo.FirstFolder = folder;
            }
            else
            {
                ProductInfo.SecondFolder = folder;
            }
        }
        return result;
    }
}
