/// <summary>
/// Runs StartupTask only when StartupSettings.Enabled is true.
/// </summary>
class OptionalInitializer
{
    internal static void RunIfEnabled()
    {
        if (StartupSettings.Enabled)
        {
            StartupTask.Run();
        }
    }
}
