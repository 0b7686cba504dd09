internal partial class ExportCommand : ProjectCommand {
    // Records each written file
    private ProjectFileWriter projectWriter=null;
    internal override void Execute(object parameter) {
	if (CommandHub.IsEmpty()) {
	    return;
	}
	SaveDialogHelper dialog = new SaveDialogHelper(3);
	if (dialog.ShowDialog(DialogOptions.First) == System.Windows.Forms.DialogResult.OK) {
	    string folderName = dialog.FileName();
	    if (PathUtil.Exists(dialog.Directory(), folderName)) {
		System.Windows.Forms.MessageBox.Show(Strings.Text385()
						     + folderName
						     + Strings.Text59(),
						     Strings.Text668(),
						     System.Windows.Forms.MessageBoxButtons.OK,
						     System.Windows.Forms.MessageBoxIcon.Hand);
		return;
	    }
	    System.Windows.Forms.Application.DoEvents();
	    CommandBase.DecompileAll.Run();
	    try {
		string exportFolder = PathUtil.Combine(dialog.Directory(), folderName);
		// Each pass below sets the full-names option for itself, so the value in force before the
		// export is saved here for the finally block.
		bool fullNames = DisplayOptions.FullNames();
		this.projectWriter = new ProjectFileWriter();
		try {
		    // Each enabled pass writes into its own subfolder of exportFolder, and the passes run
		    // in a fixed order: full, short, raw, outline, assembler.
		    if (DisplayOptions.Full) {
			this.projectWriter= new ProjectFileWriter();
			DisplayOptions.FullNames(true);
			string fullFolder = PathUtil.Combine(exportFolder, Strings.Text667());
			// The full and short passes write the support file, every type and the blobs, then
			// call Create on that pass's project writer with its folder.
			this.WriteSupportFile(fullFolder);
			this.WriteItem(AppGlobals.Project.Children, fullFolder);
			this.WriteBlobs(fullFolder);
			this.projectWriter.Create(fullFolder);
			// Clearing the writer means that the next pass, if it has no writer of its own,
			// records nothing.
			this.projectWriter=null;
		    }
		    if (DisplayOptions.Short) {
			this.projectWriter= new ProjectFileWriter();
			DisplayOptions.FullNames(false);
			string shortFolder = PathUtil.Combine(exportFolder, Strings.Text708());
			this.WriteItem(AppGlobals.Project.Children, shortFolder);
			this.WriteSupportFile(shortFolder);
			this.WriteBlobs(shortFolder);
			this.projectWriter.Create(shortFolder);
			this.projectWriter=null;
		    }
		    if (DisplayOptions.Raw) {
			DisplayOptions.FullNames(false);
			NodeFactory.OutputMode = 1;
			string rawFolder = PathUtil.Combine(exportFolder, Strings.Text99());
			this.WriteItem(AppGlobals.Project.Children, rawFolder);
			this.WriteSupportFile(rawFolder);
		    }
		    if (DisplayOptions.Outline) {
			DisplayOptions.FullNames(false);
			// Outline skips method bodies only for its own pass; the flag is turned off right
			// after and again in the finally block.
			DisplayOptions.SkipMethodBodies = true;
			string outlineFolder = PathUtil.Combine(exportFolder, Strings.Text402());
			this.WriteItem(AppGlobals.Project.Children, outlineFolder);
			this.WriteSupportFile(outlineFolder);
			DisplayOptions.SkipMethodBodies = false;
		    }
		    // The assembler pass writes only the types, with no support file.
		    if (DisplayOptions.Assembler) {
			DisplayOptions.FullNames(false);
			NodeFactory.OutputMode = 2;
			string assemblerFolder = PathUtil.Combine(exportFolder, Strings.Text210());
			this.WriteItem(AppGlobals.Project.Children, assemblerFolder);
		    }
		} finally {
		    // The saved setting, the output mode and the outline flag are put back even when a mode
		    // throws.
		    DisplayOptions.FullNames(fullNames);
		    NodeFactory.OutputMode = 0;
		    DisplayOptions.SkipMethodBodies = false;
		}
	    } catch (System.Exception ex) {
		// An exception that escapes a pass, such as one from WriteSupportFile, skips all later
		// passes; failures of single files are caught inside WriteItem and WriteBlobs instead.
		System.Windows.Forms.MessageBox.Show(ex.Message, Strings.Text668(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
	    }
	}
    }
    /// <summary>
    /// The module's children are its namespaces; every top-level type in them gets its own file.
    /// </summary>
    private void WriteItem(TypeList namespaces, string folder) {
	for (int i = 0; i < namespaces.Count(); i++) {
	    TypeList types = namespaces.GetItem(i).Children;
	    for (int j = 0; j < types.Count(); j++) {
		this.WriteItem(types.GetItem(j), folder);
	    }
	}
    }
    private void WriteItem(TreeItem item, string folder) {
	string path = null;
	try {
	    // folder is joined to the name by plain concatenation, so it must already end with a path
	    // separator if one is needed.
	    path = folder+ item.Name + Strings.Text259();
	    using (FileBuffer stream = new FileBuffer(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 36863)) {
		using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream, System.Text.Encoding.Default)) {
		    CodeWriter code = MethodCompiler.Compile(item, false);
		    code.WriteTo(writer);
		}
	    }
	    if (this.projectWriter!=null) {
		// The file is recorded in the project once it is written, so a file that fails to write
		// is not listed.
		this.projectWriter.AddFile(path, 0);
	    }
	} catch (System.Exception ex) {
	    // A failed file shows its error, and the caller moves on to the next type.
	    System.Windows.Forms.MessageBox.Show(ex.Message, Strings.Text668(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
	}
    }
    private void WriteBlobs(string folder) {
	System.Collections.ArrayList blobs = ResourceTable.ResourcesTable.entries;
	// Blob entries start at index 1, so only a count above 1 means there is a blob to write.
	if (blobs.Count > 1) {
	    string blobFolder = PathUtil.Combine(folder, Strings.Text242());
	    for (int i = 1; i < blobs.Count; i++) {
		BinaryBlobCollection.BlobEntry blob = blobs[i] as BinaryBlobCollection.BlobEntry;
		try {
		    // Each blob file is named by the pool string at its Id, appended directly to the blob
		    // folder path.
		    string path = blobFolder + AppGlobals.NamePool.GetAt(blob.Id);
		    using (FileBuffer stream = new FileBuffer(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 36863)) {
			using (Writer writer = new Writer(stream, System.Text.Encoding.Default)) {
			    writer.Write(blob.Data);
			}
		    }
		    if (this.projectWriter!=null) {
			// Blobs are added with kind 1, type files with kind 0 and the support file with kind
			// 2.
			this.projectWriter.AddFile(path, 1);
		    }
		} catch (System.Exception ex) {
		    System.Windows.Forms.MessageBox.Show(ex.Message, Strings.Text668(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
	    }
	}
    }
    private void WriteSupportFile(string folder) {
	string path = folder + Strings.Text22() + Strings.Text259();
	// The support file is added before SourceHeaderWriter.Save runs, so it is listed even if
	// saving fails; an exception from Save is not caught here and ends the export in Execute's
	// catch.
	if (this.projectWriter!=null) {
	    this.projectWriter.AddFile(path, 2);
	}
	SourceHeaderWriter.Save(path);
    }
}
