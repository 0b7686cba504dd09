/// <summary>
/// Find: the find dialog, then the first match from the current code view's caret or selection.
/// </summary>
internal class FindCommand : ConfigurableCommand
{
    internal override void Execute(object parameter)
    {
        SearchCommands.Find();
    }
}
