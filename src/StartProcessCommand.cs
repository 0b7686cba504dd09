/// <summary>
/// Command that starts a process for a fixed file name from the string table, then disposes the
/// Process object as soon as Start returns, without waiting for it.
/// </summary>
internal class StartProcessCommand : AlwaysEnabledCommand
{
    internal override void Execute(object parameter)
    {
        using (System.Diagnostics.Process process = new System.Diagnostics.Process())
        {
            process.StartInfo.FileName = Strings._805();
            process.Start();
        }
    }
}
