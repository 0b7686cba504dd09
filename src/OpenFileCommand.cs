/*
 * Command that asks for a path in a save dialog and saves the current project there while
 * CommandHub is not empty, showing any failure in a message box.
 */
using System;
using System.Windows.Forms;
using Collections = System.Collections;

internal class OpenFileCommand : ProtectedCommand
{
    internal override void Execute(object parameter)
    {
        // With an empty CommandHub there is nothing to save, so no dialog opens.
        if (CommandHub.IsEmpty()) return;

        var dialog = new SaveDialogHelper(1);

        if (dialog.ShowDialog(DialogOptions.Second) == DialogResult.OK)
            try
            {
                // If SaveAs throws, the catch below does the reset.
                DisplayOptions.SavingProject = true;
                AppGlobals.Project.SaveAs(dialog.FullPath());
                // The flag is also cleared on success, so it never outlives SaveAs.
                DisplayOptions.SavingProject = false;
            }
            catch (Exception ex)
            {
                DisplayOptions.SavingProject = false;
                MessageBox.Show(ex.Message, Strings._404(), MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
    }
}
