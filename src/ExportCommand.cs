internal class ExportCommand : DocumentCommand {
	internal override void Execute(object parameter) {
		// Nothing to export when the hub holds no content.
		if (CommandHub.IsEmpty()) {
			return;
		}
		CodeWriter writer = new CodeWriter();
		ProjectSummary.Write(writer);
		writer.StartLine();
		// The export covers the project from its root item and is added as a text node.
		CommandHub.AddNode(writer, (TreeItem)AppGlobals.Project.RootItem, Strings.ExportTitle(), OutputKind.Text);
	}
}
