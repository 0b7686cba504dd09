/// <summary>
/// Starts a process on the help file name from Strings. The Process object is disposed right after
/// starting, which does not end the started program.
/// </summary>
class OpenHelpAction : AlwaysEnabledCommand
{
    internal override void Execute(object parameter)
    {
        using (System.Diagnostics.Process process = new System.Diagnostics.Process())
        {
            process.StartInfo.FileName = Strings.HelpFileName();
            process.Start();
        }
    }
}
