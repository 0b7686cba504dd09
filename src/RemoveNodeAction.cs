/// <summary>
/// Removes the module held in AppGlobals.Project from the module tree and from CommandHub, after
/// offering to save a modified module. Before the node is removed, selection moves to the next
/// module, or to the previous one when the removed module is last. When it is the only module, the
/// status bar is cleared instead. The command does nothing when the hub is empty or the tree has no
/// nodes.
/// </summary>
class RemoveNodeAction : TreeCommand
{
    internal override void Execute(object parameter)
    {
        if (CommandHub.IsEmpty())
        {
            return;
        }
        System.Windows.Forms.TreeNodeCollection nodes = ModuleTree.treeView.Nodes;
        if (nodes.Count > 0)
        {
            ProjectModule module = AppGlobals.Project;
            // A modified module is offered for saving first; Cancel keeps it.
            if (module.changeTracker.IsSet && CommandHub.PromptSave(module))
            {
                return;
            }
            int index = nodes.IndexOf(module.GuiNode);
            // Example: with three modules and the project at index 2, last is 2, so nodes[1] is
            // selected. At index 0, nodes[1] is selected.
            int last = nodes.Count - 1;
            if (last == 0)
            {
                StatusBarUpdater.ClearStatus();
            }
            else
            {
                if (index < last)
                {
                    ModuleTree.treeView.SelectedNode = nodes[index + 1];
                }
                else
                {
                    ModuleTree.treeView.SelectedNode = nodes[index - 1];
                }
            }
            // Selection has already moved, so the node removed here is no longer the selected one.
            nodes.Remove(module.GuiNode);
            CommandHub.Remove(module);
        }
    }
}
