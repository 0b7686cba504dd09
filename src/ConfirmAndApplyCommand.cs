/// <summary>
/// Asks for a file name and saves the current project there, doing nothing when CommandHub reports
/// it is empty. A failure while saving shows the exception message in an error box instead of
/// propagating.
/// </summary>
internal class ConfirmAndApplyCommand : ProtectedCommand {
    internal override void Execute(object parameter) {
        if (CommandHub.IsEmpty()) {
            return;
        }
        SaveDialogHelper dialog = new SaveDialogHelper(0);
        if (dialog.ShowDialog(DialogOptions.Second) == System.Windows.Forms.DialogResult.OK) {
            try {
                AppGlobals.Project.SaveAs(dialog.FullPath());
            } catch (System.Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message, Strings.ErrorCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
    public ConfirmAndApplyCommand() {
    }
}
