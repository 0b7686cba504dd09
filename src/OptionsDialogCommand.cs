/// <summary>
/// Edits a fresh options object, filled from the display and color settings, in the options dialog.
/// Only on OK are the values read back, the visual style applied, CommandBase.ExecuteAll run and
/// the tabs refreshed.
/// </summary>
internal class OptionsDialogCommand : AlwaysEnabledCommand {
	internal override void Execute(object parameter) {
		DisSharp.OptionsObject options = new DisSharp.OptionsObject();
		DisplayOptions.SaveOptions(options);
		ColorSettings.ApplyColorsToOptions(options);
		GlobalForms.Options.PropertyGrid.SelectedObject = options;
		if (GlobalForms.Options.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
			DisplayOptions.LoadOptions(options);
			ColorSettings.SaveColorsToOptions(options);
			DisplayOptions.ApplyVisualStyle();
			CommandBase.ExecuteAll();
			CommandHub.Tabs.Refresh();
		}
	}
}
