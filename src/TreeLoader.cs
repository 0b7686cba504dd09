/// <summary>
/// Opens a module file through ProjectModule.Open and, unless hidden, adds its tree node collapsed
/// and selected to ModuleTree.treeView. It then queues the module with CommandHub and makes it the
/// active view. The public overloads all end in the private Open. On any exception, the selected
/// node's item becomes the active view again, the error is shown in a message box and false is
/// returned.
/// </summary>
class TreeLoader
{
    private static string errorCaption = Strings._810();

    internal static bool Open(string path)
    {
        return Open(path, false);
    }

    internal static bool Open(string path, bool flag)
    {
        return Open(path, flag, false);
    }

    internal static void OpenHidden(string path)
    {
        Open(path, false, true);
    }

    static private bool Open(string path, bool flag, bool hidden)
    {
        try
        {
            ModuleTree.TreeNodeItem node = ProjectModule.Open(path);
            // A hidden open is still queued and made the active view.
            if (!hidden)
            {
                node.Collapse();
                ModuleTree.treeView.Nodes.Add(node);
                ModuleTree.treeView.SelectedNode = node;
            }
            CommandHub.Enqueue((ProjectModule)node.Item);
            AppGlobals.SetActiveView(node.Item);
            return true;
        }
        catch (System.Exception ex)
        {
            // The refused module was made current while loading: the selected node's is again.
            if (ModuleTree.treeView.SelectedNode != null)
                AppGlobals.SetActiveView(((ModuleTree.TreeNodeItem)ModuleTree.treeView.SelectedNode).Item);
            System.Windows.Forms.MessageBox.Show(ex.Message, errorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }
    }
}
