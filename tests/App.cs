using System.Windows.Forms;

/// <summary>
/// The program keeps its windows and commands in static fields, so the main window is built once
/// for all tests, as Program.Main builds it.
/// </summary>
internal static class App
{
    private static readonly object gate = new object();
    private static bool started;

    internal static DisSharp.MainForm Start()
    {
        lock (gate)
        {
            if (!started)
            {
                Application.EnableVisualStyles();
                Resources2.InitializeApplication();
                Resources2.MainForm.Show();
                Application.DoEvents();
                started = true;
            }
            return Resources2.MainForm;
        }
    }
}

[Xunit.CollectionDefinition("App", DisableParallelization = true)]
public class AppCollection
{
}
