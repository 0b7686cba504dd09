/// <summary>
/// Copies the selection of the current code view to the clipboard.
/// </summary>
internal class CopySelectionCommand : ConfigurableCommand
{
    internal override void Execute(object parameter)
    {
        GridView view = CommandHub.Tabs.SelectedView();
        if (view != null)
        {
            view.ClearSelection();
        }
    }
}
