/// <summary>
/// Command that flips the full-names display option and keeps its check mark equal to that option;
/// Reset only syncs the check mark.
/// </summary>
internal class ToggleFullNamesCommand : AlwaysEnabledCommand
{
    internal override void Reset()
    {
        this.SetChecked(DisplayOptions.FullNames());
    }

    internal override void Execute(object parameter)
    {
        DisplayOptions.FullNames(!DisplayOptions.FullNames());
        this.SetChecked(DisplayOptions.FullNames());
    }
}
