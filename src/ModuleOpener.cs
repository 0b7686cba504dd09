internal class ModuleOpener {
    // Title for all message boxes
    private static string title = Strings.Text426();
    internal static bool Open(string path) {
	try {
	    // Any failure while loading or attaching the tree is shown to the user, and false is
	    // returned instead of throwing.
	    ModuleTree.TreeNodeItem node = ProjectModule.Load(path);
	    node.Collapse();
	    ModuleTree.treeView.Nodes.Add(node);
	    ModuleTree.treeView.SelectedNode = node;
	    // The module is queued and set as the current module only after its node has been added
	    // and selected in the tree.
	    CommandHub.Enqueue((ProjectModule)node.Item);
	    AppGlobals.SetProject((ProjectModule)node.Item);
	    return true;
	} catch (System.Exception ex) {
	    // Load made the refused module current: the selected node's module is current again, so
	    // that a save cannot write over the refused file.
	    if (ModuleTree.treeView.SelectedNode != null) {
		AppGlobals.SetActiveView(((ModuleTree.TreeNodeItem)ModuleTree.treeView.SelectedNode).Item);
	    }
	    System.Windows.Forms.MessageBox.Show(ex.Message, title, System.Windows.Forms.MessageBoxButtons.OK,
		System.Windows.Forms.MessageBoxIcon.Hand);
	    return false;
	}
    }
}
