using System.Windows.Forms;

/// <summary>
/// Makes the browser tree's nodes for a module: one node per item, with the children of every
/// item that can be expanded.
/// </summary>
internal class TreeBuilder
{
    internal static ModuleTree.TreeNodeItem Build(ProjectModule module)
    {
        return BuildNode(module);
    }

    internal static ModuleTree.TreeNodeItem BuildNode(TreeItem item)
    {
        ModuleTree.TreeNodeItem node = new ModuleTree.TreeNodeItem(item);
        node.ImageIndex = item.ImageIndex;
        node.SelectedImageIndex = item.ImageIndex;
        item.GuiNode = node;
        if (item.IsExpandable)
        {
            TypeList children = item.Children;
            for (int i = 0; i < children.Count(); i++)
            {
                node.Nodes.Add(BuildNode(children.GetItem(i)));
            }
        }
        return node;
    }
}
