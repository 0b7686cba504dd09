/*
 * Starts the application and checks that it built an eight-entry menu and the toolbar, both
 * opening with the open-assembly command, the module tree in the left panel and the document tabs
 * in the right.
 */
using System.Windows.Forms;
using Xunit;

[Collection("App")]
public class StartupTests
{
    [Fact]
    public void InitializeApplicationBuildsMenuToolbarTreeAndTabs()
    {
        DisSharp.MainForm form = App.Start();

        Assert.Equal(8, Toolbar.MainMenu.MenuCommands.Count);
        Assert.Same(CommandBase.OpenAssembly, ((MenuEntry)Toolbar.MainMenu.MenuCommands[0].MenuCommands[0]).Tag);
        Assert.True(form.ToolBar.Buttons.Count > 20);
        Assert.Same(CommandBase.OpenAssembly, form.ToolBar.Buttons[0].Tag);
        Control parent = ModuleTree.treeView.Parent;
        // The tree view may sit inside nested containers, so climb ancestors until reaching the
        // left panel or the top.
        while (parent != null && parent != form.LeftPanel)
            parent = parent.Parent;
        Assert.Same(form.LeftPanel, parent);
        Assert.Same(form.RightPanel, DocumentTabHost.DocumentTabs.Parent);
        // No code tab is open yet: the placeholder page shows.
        Assert.True(CommandHub.Tabs.IsEmpty());
    }
}
