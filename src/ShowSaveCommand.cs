using System.Windows.Forms;

internal class ShowSaveCommand : ProtectedCommand
{
	internal override void Execute(object parameter)
	{
		if (CommandHub.IsEmpty())
			return;

		// DecompileAll runs first. The listing is then built and added as a node.
		CommandBase.DecompileAll.Execute(null);

		CodeWriter writer = new CodeWriter();

		ListingWriter.WriteFailedMethods(writer);
		writer.LineBreak();
		CommandHub.AddNode(writer, AppGlobals.Project.failedMethodsItem, Strings._581(), Options.Listing);
	}
}
