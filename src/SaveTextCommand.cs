/// <summary>
/// Command that asks for a file name and writes the selected code view's text to it, returning
/// early when no view is open. Whether it is available comes from ConfigurableCommand. Any
/// exception from creating or writing the file is shown in an error box rather than thrown.
/// </summary>
class SaveTextCommand : ConfigurableCommand
{
    internal override void Execute(object parameter)
    {
        // Nothing happens when no code view is open.
        if (CommandHub.Tabs.HasNoView())
        {
            return;
        }
        SaveDialogHelper dialog = new SaveDialogHelper(2);
        if (dialog.ShowDialog(DialogOptions.First) == System.Windows.Forms.DialogResult.OK)
        {
            try
            {
                using (System.IO.StreamWriter writer = System.IO.File.CreateText(dialog.FullPath()))
                {
                    CommandHub.Tabs.SelectedView().Export(writer);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, Strings._496(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
