using System.IO;

internal class SaveDialogHelper
{
	System.Windows.Forms.SaveFileDialog dialog;
	// Which file the dialog asks for: 0 and 1 a project file, 2 a text file, 3 the export folder.
	// Their filter texts are among the hidden strings, so the dialog shows no filter.
	int kind;

	internal SaveDialogHelper(int kind)
	{
		this.kind = kind;
		dialog = new System.Windows.Forms.SaveFileDialog();
	}
	
	internal string FullPath()
	{
		return dialog.FileName;
	}

	internal string FileName()
	{
		return Path.GetFileName(dialog.FileName);
	}

	/// <summary>
	/// Strips the file name and keeps the trailing separator: "dir\a.txt" gives "dir\". With no
	/// file name, returns the whole string.
	/// </summary>
	internal string Directory()
	{
		string path = dialog.FileName;
		string name = Path.GetFileName(path);
		if (name.Length == 0) return path;
		return path.Substring(0, path.Length - name.Length);
	}

	internal string ShortName()
	{
		return Path.GetFileName(dialog.FileName);
	}

	internal string Extension()
	{
		return Path.GetExtension(dialog.FileName);
	}


	/// <summary>
	/// The directory is stored even when the dialog is cancelled, and becomes the next
	/// InitialDirectory.
	/// </summary>
	internal System.Windows.Forms.DialogResult ShowDialog(DialogOptions folderKind)
	{
		dialog.InitialDirectory = ProductInfo.GetFolder(folderKind);
		System.Windows.Forms.DialogResult result = dialog.ShowDialog();
		
		ProductInfo.SetFolder(folderKind, Directory());
		return result;
	}

}
