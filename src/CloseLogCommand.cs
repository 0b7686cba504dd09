/// <summary>
/// Closes the main window, which ends the program. The command is always enabled.
/// </summary>
internal class CloseLogCommand : AlwaysEnabledCommand
{
  internal override void Execute(object parameter)
  {
    AppComponents.MainForm.Close();
  }
}
