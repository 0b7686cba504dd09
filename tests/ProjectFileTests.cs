using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static App;

/// <summary>
/// Known input: a method with a loop, a condition and a call, and an array initializer, whose data
/// the compiler keeps in a type that the tree leaves out.
/// </summary>
public class ProjectSample
{
    internal static int Skipped;
    static readonly int[] Primes = { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29 };

    public static int CountPositive(int[] values)
    {
        int count = 0;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > 0)
                count++;
            else
                Skip();
        }
        return count + Primes[count % Primes.Length];
    }

    static void Skip()
    {
        Skipped++;
    }
}

[Collection("App")]
public class ProjectFileTests
{
    internal static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ProjectFileTests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Loads an assembly as File › Load does once its dialog is answered.
    /// </summary>
    internal static ProjectModule Load(string path)
    {
        Assert.True(TreeLoader.Open(path));
        return AppGlobals.Project;
    }

    /// <summary>
    /// File › Unload on the module; it must have no unsaved changes (else a message box asks).
    /// </summary>
    internal static void Unload(ProjectModule module)
    {
        Assert.False(module.changeTracker.IsSet);
        AppGlobals.Select(module);
        CommandBase.UnloadModule.Run();
        Assert.Null(module.GuiNode.TreeView);
    }

    /// <summary>
    /// Selects the item in the tree and returns the code the command shows for it.
    /// </summary>
    static string View(CommandBase command, TreeItem item)
    {
        AppGlobals.Select(item);
        command.Run();
        return TabText();
    }

    static string Tree(TreeNode node)
    {
        StringBuilder text = new StringBuilder(node.Text).Append('\n');
        foreach (TreeNode child in node.Nodes)
            text.Append(Tree(child));
        return text.ToString();
    }

    [Fact]
    public void SavedProjectOpensAgainWithSameTreeAndCodeWithoutTheAssembly()
    {
        App.Start();
        string folder = NewFolder();
        string assembly = Path.Combine(folder, "Sample.dll");
        string project = Path.Combine(folder, "Sample.project");
        File.Copy(typeof(ProjectSample).Assembly.Location, assembly);
        ProjectModule module = Load(assembly);
        string tree = Tree(module.GuiNode);
        string method = View(CommandBase.DecompileMethod, Find(module, "CountPositive"));
        string type = View(CommandBase.DecompileClass, Find(module, "ProjectSample"));
        Assert.Contains("CountPositive", method);

        Dialogs.Choose(project);
        CommandBase.SaveProjectAs.Run();
        Assert.Equal(0, Dialogs.Stop());
        Unload(module);
        File.Delete(assembly);

        Dialogs.Choose(project);
        CommandBase.OpenProject.Run();
        Assert.Equal(0, Dialogs.Stop());
        ProjectModule opened = AppGlobals.Project;
        Assert.NotSame(module, opened);
        Assert.Equal(tree, Tree(opened.GuiNode));
        Assert.Equal(method, View(CommandBase.DecompileMethod, Find(opened, "CountPositive")));
        Assert.Equal(type, View(CommandBase.DecompileClass, Find(opened, "ProjectSample")));
        // Saved again from the project file.
        CommandBase.SaveProject.Run();
        Unload(opened);

        // File › recent projects lists it first and opens it again.
        ((MenuEntry)Toolbar.RecentProjectsSubMenu.MenuCommands[0]).Item.PerformClick();
        Assert.Equal(project, AppGlobals.Project.filePath);
        Assert.Equal(tree, Tree(AppGlobals.Project.GuiNode));
        Assert.Equal(type, View(CommandBase.DecompileClass, Find(AppGlobals.Project, "ProjectSample")));
        Unload(AppGlobals.Project);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void FileWithWrongHeaderIsRefusedWithTheProgramsMessage()
    {
        App.Start();
        ProjectModule module = Load(typeof(ProjectSample).Assembly.Location);
        int nodes = ModuleTree.treeView.Nodes.Count;
        // "Dis$" where a project file starts with "Dis#".
        string folder = NewFolder();
        string path = Path.Combine(folder, "Wrong.project");
        File.WriteAllBytes(path, new byte[] { 68, 105, 115, 36, 1, 0, 0, 0 });

        Dialogs.Messages.Clear();
        Dialogs.Choose(path);
        Dialogs.Press(DialogResult.OK);
        CommandBase.OpenProject.Run();
        Assert.Equal(0, Dialogs.Stop());

        Assert.Equal(new object[] { Strings.Text426() + ": " + new HeaderException(path).Message }, Dialogs.Messages.ToArray());
        Assert.Equal(nodes, ModuleTree.treeView.Nodes.Count);
        // The module selected before stays current, so a save cannot write over the refused file.
        Assert.Same(module, AppGlobals.Project);
        Unload(module);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ChangedModuleIsOfferedForSavingBeforeUnloadAndExit()
    {
        DisSharp.MainForm form = App.Start();
        ProjectModule module = Load(typeof(ProjectSample).Assembly.Location);
        // As a rename in the code view marks it.
        module.changeTracker.IsSet = true;

        Dialogs.Messages.Clear();
        Dialogs.Press(DialogResult.Cancel);
        CommandBase.UnloadModule.Run();
        Dialogs.Press(DialogResult.Cancel);
        CommandBase.Exit.Run();
        Assert.Equal(0, Dialogs.Stop());
        Assert.Equal(2, Dialogs.Messages.Count);
        Assert.Contains(module.Name, (string)Dialogs.Messages[0]);
        Assert.NotNull(module.GuiNode.TreeView);
        Assert.True(form.Visible);

        // Not saving it unloads it.
        Dialogs.Press(DialogResult.No);
        CommandBase.UnloadModule.Run();
        Assert.Equal(0, Dialogs.Stop());
        Assert.Null(module.GuiNode.TreeView);
    }
}
