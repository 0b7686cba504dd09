using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// The program keeps its windows and commands in static fields, so the main window is built once
/// for all tests, as Program.Main builds it. Also what the tests share: items found by name and the
/// text of the code tab shown.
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
                AppComponents.InitializeApplication();
                AppComponents.MainForm.Show();
                Application.DoEvents();
                started = true;
            }
            return AppComponents.MainForm;
        }
    }

    /// <summary>
    /// The child of an item by name; null when it has none.
    /// </summary>
    internal static TreeItem Child(TreeItem parent, string name)
    {
        for (int i = 0; i < parent.Children.Count(); i++)
            if (parent.Children.GetItem(i).Name == name)
                return parent.Children.GetItem(i);
        return null;
    }

    /// <summary>
    /// The item itself or the first one by that name below it.
    /// </summary>
    internal static TreeItem Find(TreeItem item, string name)
    {
        if (item.Name == name)
            return item;
        for (int i = 0; i < item.Children.Count(); i++)
        {
            TreeItem found = Find(item.Children.GetItem(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    internal static string Join(params object[] parts)
    {
        return string.Concat(parts);
    }

    /// <summary>
    /// The text of the selected code tab, as File › Save text writes it.
    /// </summary>
    internal static string ViewText()
    {
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        CommandHub.Tabs.SelectedView().Export(writer);
        writer.Flush();
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    internal static void CloseView()
    {
        CommandHub.Tabs.ClosePage(CommandHub.Tabs.SelectedIndex());
    }

    /// <summary>
    /// The text of the selected code tab, which is then closed.
    /// </summary>
    internal static string TabText()
    {
        string text = ViewText();
        CloseView();
        return text;
    }
}

[Xunit.CollectionDefinition("App", DisableParallelization = true)]
public class AppCollection
{
}
