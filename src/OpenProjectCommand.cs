/// <summary>
/// Opens a saved project: the chosen file is loaded into the tree and added to the recent projects.
/// </summary>
internal class OpenProjectCommand : AlwaysEnabledCommand
{
    internal override void Execute(object parameter)
    {
        FileChooser dialog = new FileChooser(1);
        if ((dialog.Show(1) == System.Windows.Forms.DialogResult.OK) &&
            ModuleOpener.Open(dialog.SelectedPath()))
        {
            AppComponents.RecentFiles.AddProject(dialog.SelectedPath());
        }
    }
}
