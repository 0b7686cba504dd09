using System.Windows.Forms;

internal class SelectNodeCommand : ProtectedCommand
{
	internal override void Execute(object g)
	{
		if (CommandHub.IsEmpty())
			return;

		// A formatVersion of 0 means nothing to select. Otherwise it indexes EnumTable entries.
		if (AppGlobals.Project.formatVersion != 0)
		{
			EntryTable.EntryRecord ft = ResourceTable.EnumTable.entries[AppGlobals.Project.formatVersion] as EntryTable.EntryRecord;
			// Selects only when the record has a node with a tree node.
			if (ft._1 != null && ft._1.GuiNode != null)
			{
				TreeNavigator2.treeView.Focus();
				TreeNavigator2.treeView.SelectedNode = ft._1.GuiNode;
			}
		}
	}
}
