/// <summary>
/// Find again: the next match of the last search, in the view it ran in.
/// </summary>
internal class FindAgainCommand : ConfigurableCommand
{
    internal override void Execute(object parameter)
    {
        SearchCommands.FindAgain();
    }
}
