internal class AssemblyInfoCommand : DocumentCommand {
	internal override void Execute(object parameter) {
		// Nothing to export when the hub holds no content.
		if (CommandHub.IsEmpty()) {
			return;
		}
		CodeWriter writer = new CodeWriter();
		SourceHeaderWriter.EmitTo(writer);
		writer.StartLine();
		// The assembly attributes are added as a text node, keyed to one of the project's own items.
		CommandHub.AddNode(writer, AppGlobals.Project.assemblyInfoItem, Strings.ExportTitle(), Options.Text);
	}
}
