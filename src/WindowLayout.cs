using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Keeps the main window's position, size and state in the settings key. Load reads the stored
/// values, Apply puts them on the form once it is loaded, Save stores the form's current ones.
/// </summary>
internal class WindowLayout
{
    private static string LeftKey = Strings.WindowLeftSetting();
    private static string TopKey = Strings.WindowTopSetting();
    private static string WidthKey = Strings.WindowWidthSetting();
    private static string HeightKey = Strings.WindowHeightSetting();
    private static string MaximizedKey = Strings.WindowMaximizedSetting();

    /// <summary>
    /// Empty until a layout has been stored; the form then keeps its own start layout.
    /// </summary>
    private static Rectangle bounds = Rectangle.Empty;
    private static bool maximized = true;

    internal static void Load(Microsoft.Win32.RegistryKey key)
    {
        // Values are DWORDs, as SaveSettings writes its other numbers; width 0 means none stored.
        int width = (int)key.GetValue(WidthKey, 0);
        int height = (int)key.GetValue(HeightKey, 0);
        if (width > 0 && height > 0)
        {
            bounds = new Rectangle((int)key.GetValue(LeftKey, 0), (int)key.GetValue(TopKey, 0), width, height);
        }
        maximized = (int)key.GetValue(MaximizedKey, 1) == 1;
    }

    internal static void Apply()
    {
        Form form = AppComponents.MainForm;
        // A stored position that no screen shows any more is dropped, so the window cannot open
        // out of sight.
        if (!bounds.IsEmpty && Screen.FromRectangle(bounds).WorkingArea.IntersectsWith(bounds))
        {
            form.WindowState = FormWindowState.Normal;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = bounds;
        }
        form.WindowState = maximized ? FormWindowState.Maximized : FormWindowState.Normal;
    }

    internal static void Save(Microsoft.Win32.RegistryKey key)
    {
        Form form = AppComponents.MainForm;
        // While maximized or minimized the form's Bounds are not its normal ones.
        Rectangle normal = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        key.SetValue(LeftKey, normal.Left);
        key.SetValue(TopKey, normal.Top);
        key.SetValue(WidthKey, normal.Width);
        key.SetValue(HeightKey, normal.Height);
        key.SetValue(MaximizedKey, form.WindowState == FormWindowState.Maximized ? 1 : 0);
    }
}
