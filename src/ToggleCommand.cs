/// <summary>
/// Flips a DisplayOptions flag on each Execute; both Reset and Execute set the check mark from that
/// flag.
/// </summary>
internal class ToggleCommand : AlwaysEnabledCommand
{
	internal override void Reset()
	{
		SetChecked(DisplayOptions.AutoDecompile);
	}

	internal override void Execute(object parameter)
	{
		DisplayOptions.AutoDecompile = !DisplayOptions.AutoDecompile;
		SetChecked(DisplayOptions.AutoDecompile);
	}
}
