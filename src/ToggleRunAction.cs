/// <summary>
/// Emits the selected item's exit code into a new writer, with NodeFactory.Mode set to 1 during
/// emission and back to 0 afterwards. It then adds the text to CommandHub under the item's name.
/// Nothing happens when the hub is empty or the item is not relevant.
/// </summary>
class ToggleRunAction : PermissionCommand
{
    internal override void Execute(object parameter)
    {
        if (CommandHub.IsEmpty())
        {
            return;
        }
        TreeItem item = AppGlobals.SelectedItem;
        if (item.IsRelevant)
        {
            CodeWriter writer = new CodeWriter();
            NodeFactory.Mode = 1;
            item.EmitExit(writer);
            writer.NewLine();
            NodeFactory.Mode = 0;
            CommandHub.AddNode(writer, item, item.Name, Options.Listing);
        }
    }
}
