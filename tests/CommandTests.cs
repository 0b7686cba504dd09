using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Known input for the command and settings tests: a class with a method that returns a number.
/// </summary>
public class ShellSample
{
    public static int Mask()
    {
        return 255;
    }
}

/// <summary>
/// What the command and settings tests share: their own module and its nodes, and clicks given as
/// the user gives them.
/// </summary>
internal static class Shell
{
    private static ProjectModule module;

    internal static TreeItem Item(string name)
    {
        App.Start();
        // Loaded once for these tests, and again if another test unloaded it.
        if (module == null || module.GuiNode.TreeView == null)
        {
            Assert.True(TreeLoader.Open(typeof(ShellSample).Assembly.Location));
            module = (ProjectModule)AppGlobals.SelectedItem;
        }
        // Names are read from the current project's tables, as for the program's own lookups.
        AppGlobals.SetProject(module);
        return name == null ? module : App.Find(module, name);
    }

    /// <summary>
    /// Selects the item's node in the tree, as a click on it does.
    /// </summary>
    internal static void Select(TreeItem item)
    {
        ModuleTree.treeView.SelectedNode = null;
        AppGlobals.Select(item);
        Assert.Same(item, AppGlobals.SelectedItem);
    }

    internal static MenuEntry MenuItem(CommandBase command)
    {
        return Find(Toolbar.MainMenu.MenuCommands, command);
    }

    private static MenuEntry Find(Crownwood.Magic.Menus.MenuCommandCollection items, CommandBase command)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Tag == command)
                return (MenuEntry)items[i];
            MenuEntry found = Find(items[i].MenuCommands, command);
            if (found != null)
                return found;
        }
        return null;
    }

    internal static ToolBarButton Button(CommandBase command)
    {
        foreach (ToolBarButton button in AppComponents.MainForm.ToolBar.Buttons)
            if (button.Tag == command)
                return button;
        return null;
    }

    internal static void Click(ToolBarButton button)
    {
        MethodInfo click = typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
        click.Invoke(button.Parent, new object[] { new ToolBarButtonClickEventArgs(button) });
    }

    internal static void RightClick(Control control, Point point)
    {
        MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
        up.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0) });
    }
}

[Collection("App")]
public class CommandTests
{
    [Fact]
    public void MenuItemAndToolbarButtonRunTheirCommands()
    {
        DisSharp.MainForm form = App.Start();
        Shell.Select(Shell.Item("ShellSample"));

        // Edit › F12 hides the tree panel and its check mark follows; a second click shows it.
        MenuEntry entry = Shell.MenuItem(CommandBase.ToggleTreePanel);
        entry.Item.PerformClick();
        Assert.False(form.LeftPanel.Visible);
        Assert.False(entry.Checked);
        entry.Item.PerformClick();
        Assert.True(form.LeftPanel.Visible);
        Assert.True(entry.Checked);

        // The F5 button shows the selected class's code in a tab.
        Shell.Click(Shell.Button(CommandBase.DecompileClass));
        Assert.Equal("ShellSample", CommandHub.Tabs.SelectedTitle());
        Assert.Contains("Mask", App.TabText());
    }

    [Fact]
    public void EnablingFollowsEachBaseClassRule()
    {
        App.Start();
        TreeItem module = Shell.Item(null);
        TreeItem type = Shell.Item("ShellSample");
        TreeItem method = Shell.Item("Mask");

        // A module is loaded (ProtectedCommand); F5 wants a type or member (LoadedStateGuard), F6
        // a method (PermissionCommand).
        Shell.Select(module);
        Assert.True(Shell.MenuItem(CommandBase.SaveProject).Enabled);
        Assert.False(Shell.MenuItem(CommandBase.DecompileClass).Enabled);
        Shell.Select(type);
        Assert.True(Shell.MenuItem(CommandBase.DecompileClass).Enabled);
        Assert.False(Shell.MenuItem(CommandBase.DecompileMethod).Enabled);
        Assert.False(Shell.Button(CommandBase.DecompileMethod).Enabled);
        Shell.Select(method);
        Assert.True(Shell.MenuItem(CommandBase.DecompileMethod).Enabled);
        Assert.True(Shell.Button(CommandBase.DecompileMethod).Enabled);

        // Copy wants an open code view (ConfigurableCommand).
        CommandBase.DecompileMethod.Invoke();
        Assert.True(Shell.MenuItem(CommandBase.Copy).Enabled);
        App.CloseView();
        Assert.Equal(CommandHub.Tabs.SelectedView() != null, Shell.MenuItem(CommandBase.Copy).Enabled);
    }

    [Fact]
    public void PopupsSelectTheNodeUnderTheMouseAndRunTheirCommands()
    {
        App.Start();
        TreeItem method = Shell.Item("Mask");
        Shell.Select(Shell.Item("ShellSample"));

        // A right click on the method's node selects it first, so F6 is offered and shows it.
        method.GuiNode.EnsureVisible();
        Rectangle bounds = method.GuiNode.Bounds;
        Shell.RightClick(ModuleTree.treeView, new Point(bounds.X + 2, bounds.Y + bounds.Height / 2));
        Assert.Same(method, AppGlobals.SelectedItem);
        MenuEntry show = (MenuEntry)ContextMenus.TreeNodeMenu.MenuCommands[1];
        Assert.True(show.Enabled);
        show.Item.PerformClick();
        Assert.Equal("Mask", CommandHub.Tabs.SelectedTitle());

        // In the code view, Copy is offered only over a selection; Select all makes one.
        GridView view = CommandHub.Tabs.SelectedView();
        MenuEntry copy = (MenuEntry)ContextMenus.CodeViewMenu.MenuCommands[0];
        MenuEntry selectAll = (MenuEntry)ContextMenus.CodeViewMenu.MenuCommands[1];
        Shell.RightClick(view, new Point(5, 5));
        Assert.False(copy.Enabled);
        selectAll.Item.PerformClick();
        Shell.RightClick(view, new Point(5, 5));
        Assert.True(copy.Enabled);
        selectAll.Item.PerformClick();
        App.CloseView();
    }

    [Fact]
    public void TheVersionChooserClosedWithNothingChosenOpensNothing()
    {
        App.Start();
        int modules = ModuleTree.treeView.Nodes.Count;
        DisSharp.ListForm chooser = GlobalForms.ListWindow;
        int shown = 0;
        // The user's part: no version is chosen (here none is listed) and the chooser is closed.
        System.EventHandler user = delegate
        {
            if (!chooser.Visible)
                return;
            shown++;
            chooser.BeginInvoke((MethodInvoker)delegate
            {
                chooser.listBox.SelectedIndex = -1;
                chooser.DialogResult = DialogResult.OK;
            });
        };
        chooser.VisibleChanged += user;
        try
        {
            // File › framework libraries › first library, twice: the chooser comes back.
            MenuEntry library = (MenuEntry)Toolbar.LibrariesSubMenu.MenuCommands[0];
            library.Item.PerformClick();
            library.Item.PerformClick();
            Assert.Equal(2, shown);
            Assert.Equal(modules, ModuleTree.treeView.Nodes.Count);
        }
        finally
        {
            chooser.VisibleChanged -= user;
        }
    }

    /// <summary>
    /// Hands a key-down to the control as the message loop does: the message filters first, then
    /// the control's own key processing.
    /// </summary>
    private static void Press(Control control, Keys key)
    {
        Message message = Message.Create(control.Handle, 0x100, (System.IntPtr)(int)key, System.IntPtr.Zero);
        if (!Application.FilterMessage(ref message))
            control.PreProcessMessage(ref message);
    }

    [Fact]
    public void ShortcutsRunTheirCommandsFromTheTreeAndFromAReplacedView()
    {
        App.Start();
        Shell.Select(Shell.Item("ShellSample"));

        // F5 pressed in the tree shows the class.
        Press(ModuleTree.treeView, Keys.F5);
        Assert.Equal("ShellSample", CommandHub.Tabs.SelectedTitle());
        GridView first = CommandHub.Tabs.SelectedView();

        // With the same window reused and automatic display on, F5 in the view replaces it and the
        // new view is not focused: Mono leaves the keyboard on the removed view, outside the form.
        bool sameWindow = DisplayOptions.SameWindow, autoDecompile = DisplayOptions.AutoDecompile;
        DisplayOptions.SameWindow = DisplayOptions.AutoDecompile = true;
        try
        {
            Press(first, Keys.F5);
            GridView second = CommandHub.Tabs.SelectedView();
            Assert.Null(first.Parent);
            Press(first, Keys.F5);
            Assert.NotSame(second, CommandHub.Tabs.SelectedView());
        }
        finally
        {
            DisplayOptions.SameWindow = sameWindow;
            DisplayOptions.AutoDecompile = autoDecompile;
            App.CloseView();
        }
    }

    /// <summary>
    /// The text of the node and of every node below it, in tree order.
    /// </summary>
    private static ArrayList Texts(System.Windows.Forms.TreeNode node, ArrayList texts)
    {
        texts.Add(node.Text);
        foreach (System.Windows.Forms.TreeNode child in node.Nodes)
            Texts(child, texts);
        return texts;
    }

    [Fact]
    public void RenamingInvalidNamesChangesTheSelectedModuleOnly()
    {
        TreeItem other = Shell.Item(null);
        other.GuiNode.ExpandAll();
        ArrayList before = Texts(other.GuiNode, new ArrayList());

        // A second module with a class and a method whose names are not valid in source.
        string folder = Path.Combine(Path.GetTempPath(), "Invalid" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        AssemblyName name = new AssemblyName("Invalid" + Guid.NewGuid().ToString("N"));
        AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
        TypeBuilder type = assembly.DefineDynamicModule(name.Name, name.Name + ".dll").DefineType("N.a-b", TypeAttributes.Public);
        type.DefineMethod("1run", MethodAttributes.Public | MethodAttributes.Static).GetILGenerator().Emit(OpCodes.Ret);
        type.CreateType();
        assembly.Save(name.Name + ".dll");
        Assert.True(TreeLoader.Open(Path.Combine(folder, name.Name + ".dll")));
        ProjectModule module = (ProjectModule)AppGlobals.SelectedItem;
        TreeItem renamed = App.Find(module, "a-b");
        TreeItem run = App.Find(module, "1run");

        // Tools › first item: the selected module's names are renamed and the report is shown.
        CommandBase.RenameInvalidNames.Invoke();
        Assert.NotEqual("a-b", renamed.Name);
        Assert.NotEqual("1run", run.Name);
        Assert.Contains(renamed.Name, renamed.GuiNode.Text);
        Assert.Equal(Strings._72(), CommandHub.Tabs.SelectedTitle());
        Assert.Equal(before, Texts(other.GuiNode, new ArrayList()));
        App.CloseView();
        ModuleTree.treeView.Nodes.Remove(module.GuiNode);
        CommandHub.Remove(module);
    }
}
