using System.Windows.Forms;

/// <summary>
/// Builds the tree nodes of a module read from a project file, and renews the text of the current
/// project's nodes once its items have been renamed.
/// </summary>
internal class Initializer
{
    internal static TreeNavigator2.TreeNodeItem _1(ModuleContext2 module)
    {
        return TreeBuilder.Build(module);
    }

    internal static void _1()
    {
        TreeView tree = TreeNavigator2.treeView;
        tree.BeginUpdate();
        try
        {
            // Names are read from the current project's tables: the other modules' nodes keep theirs.
            Refresh(AppGlobals.Project.GuiNode);
        }
        finally
        {
            tree.EndUpdate();
        }
    }

    private static void Refresh(TreeNode node)
    {
        TreeNavigator2.TreeNodeItem item = node as TreeNavigator2.TreeNodeItem;
        if (item != null)
        {
            item.Text = item.Item.GetDisplayName();
        }
        foreach (TreeNode child in node.Nodes)
        {
            Refresh(child);
        }
    }
}
