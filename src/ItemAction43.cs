/// <summary>
/// Find: the find dialog, then the first match from the current code view's caret or selection.
/// </summary>
internal class ItemAction43 : ConfigurableCommand
{
    internal override void Execute(object parameter)
    {
        SearchCommands.FindNext();
    }
}
