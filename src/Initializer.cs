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
            TreeNavigator2.TreeNodeItem root = AppGlobals.Project.GuiNode;
            root.Text = root.Item.GetDisplayName();
            Refresh(root.Nodes);
        }
        finally
        {
            tree.EndUpdate();
        }
    }

    private static void Refresh(TreeNodeCollection nodes)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            TreeNavigator2.TreeNodeItem node = nodes[i] as TreeNavigator2.TreeNodeItem;
            if (node != null)
            {
                node.Text = node.Item.GetDisplayName();
            }
            Refresh(nodes[i].Nodes);
        }
    }
}
