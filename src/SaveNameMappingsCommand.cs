/// <summary>
/// Asks for a save path and writes the name mappings there. A cancelled dialog writes nothing.
/// </summary>
internal class SaveNameMappingsCommand : ProtectedCommand
{
	internal override void Execute(object parameter)
	{
		SaveDialogHelper dialog = new SaveDialogHelper(2);
		if (dialog.ShowDialog(DialogOptions.Second) == System.Windows.Forms.DialogResult.OK)
		{
			NameMapper.WriteMappings(dialog.FullPath());
		}
	}
}
