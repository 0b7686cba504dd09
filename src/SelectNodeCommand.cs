using System.Windows.Forms;

internal class SelectNodeCommand : ProtectedCommand
{
	internal override void Execute(object parameter)
	{
		if (CommandHub.IsEmpty())
			return;

		// A formatVersion of 0 means nothing to select. Otherwise it indexes MethodDefsTable entries.
		if (AppGlobals.Project.formatVersion != 0)
		{
			EntryTable.EntryRecord entryPoint = ResourceTable.MethodDefsTable.entries[AppGlobals.Project.formatVersion] as EntryTable.EntryRecord;
			// Selects only when the record has a node with a tree node.
			if (entryPoint.Node != null && entryPoint.Node.GuiNode != null)
			{
				ModuleTree.treeView.Focus();
				ModuleTree.treeView.SelectedNode = entryPoint.Node.GuiNode;
			}
		}
	}
}
