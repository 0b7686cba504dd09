internal class RunCommand : DocumentCommand {
	internal override void Execute(object parameter) {
		if (CommandHub.IsEmpty()) {
			return;
		}
		// While the project is running, the command hands off to the other item command instead of
		// starting it again.
		if (AppGlobals.Project.IsRunning) {
			CommandBase.ItemCommand06.Run();
			return;
		}
		try {
			AppGlobals.Project.Start();
		}
		catch (System.Exception ex) {
			System.Windows.Forms.MessageBox.Show(ex.Message, Strings.ErrorCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
	}
}
