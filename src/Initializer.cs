using System.Windows.Forms;

/// <summary>
/// Builds the tree nodes of a module read from a project file, and renews the text of the current
/// project's nodes once its items have been renamed.
/// </summary>
internal class Initializer
{
    internal static ModuleTree.TreeNodeItem BuildTree(ProjectModule module)
    {
        return TreeBuilder.Build(module);
    }

    internal static void RefreshNames()
    {
        TreeView tree = ModuleTree.treeView;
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
        ModuleTree.TreeNodeItem item = node as ModuleTree.TreeNodeItem;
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
