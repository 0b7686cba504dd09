/// <summary>
/// Compiles the selected persistent item with NodeFactory.Mode at 2, adds the output to CommandHub
/// as text, then resets Mode to 0.
/// </summary>
internal class ExportSelectedCommand : LoadedStateGuard {
	internal override void Execute(object parameter) {
		if (CommandHub.IsEmpty()) {
			return;
		}
		TreeItem item = AppGlobals.SelectedItem;
		if (item.IsPersistent) {
			NodeFactory.Mode = 2;
			CodeWriter writer = MethodCompiler.Compile(item, false);
			CommandHub.AddNode(writer, item, MethodCompiler.root.Name, Options.Text);
			NodeFactory.Mode = 0;
		}
	}
}
