/// <summary>
/// Flips DisplayOptions.SameWindow and shows the new value as the command's checked state. Reset
/// only brings the check mark into line with the current value.
/// </summary>
class ToggleOptionAction : AlwaysEnabledCommand
{
    internal override void Reset()
    {
        SetChecked(DisplayOptions.SameWindow);
    }
    internal override void Execute(object parameter)
    {
        DisplayOptions.SameWindow = !DisplayOptions.SameWindow;
        SetChecked(DisplayOptions.SameWindow);
    }
}
