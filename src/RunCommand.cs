internal class RunCommand : DocumentCommand {
	internal override void Execute(object parameter) {
		if (CommandHub.IsEmpty()) {
			return;
		}
		// A project never saved has no file yet, so the command hands off to Save as.
		if (AppGlobals.Project.isUnsaved) {
			CommandBase.SaveProjectAs.Run();
			return;
		}
		try {
			AppGlobals.Project.SaveInPlace();
		}
		catch (System.Exception ex) {
			System.Windows.Forms.MessageBox.Show(ex.Message, Strings.ErrorCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
	}
}
