internal class StartProcessCommand : AlwaysEnabledCommand
{
    /// <summary>
    /// Starts the process and returns without waiting. Process.Start throws if the file cannot be
    /// started.
    /// </summary>
    internal override void Execute(object x)
    {
        using (System.Diagnostics.Process y = new System.Diagnostics.Process())
        {
            y.StartInfo.FileName = Strings._805();
            y.Start();
        }
    }
}
