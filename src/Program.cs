/// <summary>
/// Entry point: enables visual styles, processes pending messages, initializes the application
/// components and runs the message loop on the main form.
/// </summary>
internal class Program {
    internal byte[] Payload;
    [System.STAThreadAttribute]
    internal static void Main(string[] args) {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.DoEvents();
        AppComponents.InitializeApplication();
        System.Windows.Forms.Application.Run(AppComponents.MainForm);
    }
    public Program() {
    }
}
