/// <summary>
/// When the tree has nodes and the selected item is bound, emits its body into a fresh writer.
/// Exceptions are swallowed, and the partial text is still added as a deferred page.
/// </summary>
internal class DeferredTask : PermissionCommand {
    internal override void Execute(object parameter) {
        if (!CommandHub.IsEmpty()) {
            TreeItem item = AppGlobals.SelectedItem;
            if (item.IsBound) {
                CodeWriter writer = new CodeWriter();
                try {
                    item.EmitBody(writer);
                    writer.LineBreak();
                }
                catch {}
                finally {
                    CommandHub.AddNode(writer, item, item.Name, Options.Deferred);
                }
            }
        }
    }
}
