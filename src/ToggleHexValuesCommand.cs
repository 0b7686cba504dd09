/// <summary>
/// Command that flips the hex-values display option and keeps its check mark equal to it; Reset
/// only syncs the mark.
/// </summary>
internal class ToggleHexValuesCommand : AlwaysEnabledCommand
{
    internal override void Reset()
    {
        this.SetChecked(DisplayOptions.HexValues);
    }

    internal override void Execute(object parameter)
    {
        DisplayOptions.HexValues = !DisplayOptions.HexValues;
        this.SetChecked(DisplayOptions.HexValues);
    }
}
