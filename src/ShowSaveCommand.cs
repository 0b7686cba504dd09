using System.Windows.Forms;

internal class ShowSaveCommand : ProtectedCommand
{
	internal override void Execute(object x)
	{
		if (CommandHub.IsEmpty())
			return;

		// ItemCommand26 runs first. The listing is then built and added as a node.
		CommandBase.DecompileAll.Execute(null);

		CodeWriter f = new CodeWriter();

		ListingWriter.WriteFailedMethods(f);
		f.LineBreak();
		CommandHub.AddNode(f, (TreeItem)AppGlobals.Project.redoStack, Strings._581(), (Options)1);
	}
}
