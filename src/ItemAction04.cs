/// <summary>
/// Opens a saved project: the chosen file is loaded into the tree and added to the recent projects.
/// </summary>
internal class ItemAction04 : AlwaysEnabledCommand
{
    internal override void Execute(object sender)
    {
        FileChooser dialog = new FileChooser(1);
        if ((dialog.Show(1) == System.Windows.Forms.DialogResult.OK) &&
            ModuleOpener.Open(dialog.SelectedPath()))
        {
            Resources2.ActionCatalog.AddProject(dialog.SelectedPath());
        }
    }
}
