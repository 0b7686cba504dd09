internal partial class ExportCommand : ProjectCommand {
    // Records each written file
    private ProjectFileWriter projectWriter=null;
    internal override void Execute(object x) {
	// There is nothing to export when the command hub is empty.
	if (CommandHub.IsEmpty()) {
	    return;
	}
	SaveDialogHelper y = new SaveDialogHelper(3);
	if (y.ShowDialog((DialogOptions)0) == System.Windows.Forms.DialogResult.OK) {
	    string @as = y.FileName();
	    // Exporting into a folder that already exists is refused.
	    if (PathUtil.Exists(y.Directory(), @as)) {
		System.Windows.Forms.MessageBox.Show(Strings.Text385()
						     + @as
						     + Strings.Text59(),
						     Strings.Text668(),
						     System.Windows.Forms.MessageBoxButtons.OK,
						     System.Windows.Forms.MessageBoxIcon.Hand);
		return;
	    }
	    // Pumps pending window messages so the dialog is repainted before the long export starts.
	    System.Windows.Forms.Application.DoEvents();
	    CommandBase.DecompileAll.Run();
	    try {
		string by = PathUtil.Combine(y.Directory(), @as);
		// The current full-name setting is saved so it can be put back after the export modes
		// change it.
		bool @do = DisplayOptions.FullNames();
		this.projectWriter = new ProjectFileWriter();
		try {
		    // Each enabled mode writes its own subfolder with its own naming and output settings. Only
		    // Full and Short also produce a project file.
		    if (DisplayOptions.Full) {
			this.projectWriter= new ProjectFileWriter();
			DisplayOptions.FullNames(true);
			string @if = PathUtil.Combine(by, Strings.Text667());
			this.WriteSupportFile(@if);
			this.WriteItem(AppGlobals.Project.Children, @if);
			this.WriteBlobs(@if);
			this.projectWriter.Create(@if);
			// The writer is cleared so that later modes which do not create a project do not
			// record files.
			this.projectWriter=null;
		    }
		    if (DisplayOptions.Short) {
			this.projectWriter= new ProjectFileWriter();
			DisplayOptions.FullNames(false);
			string @in = PathUtil.Combine(by, Strings.Text708());
			this.WriteItem(AppGlobals.Project.Children, @in);
			this.WriteSupportFile(@in);
			this.WriteBlobs(@in);
			this.projectWriter.Create(@in);
			this.projectWriter=null;
		    }
		    if (DisplayOptions.Raw) {
			DisplayOptions.FullNames(false);
			NodeFactory.OutputMode = 1;
			string @is = PathUtil.Combine(by, Strings.Text99());
			this.WriteItem(AppGlobals.Project.Children, @is);
			this.WriteSupportFile(@is);
		    }
		    if (DisplayOptions.Outline) {
			DisplayOptions.FullNames(false);
			DisplayOptions.SkipMethodBodies = true;
			string on = PathUtil.Combine(by, Strings.Text402());
			this.WriteItem(AppGlobals.Project.Children, on);
			this.WriteSupportFile(on);
			DisplayOptions.SkipMethodBodies = false;
		    }
		    if (DisplayOptions.Assembler) {
			DisplayOptions.FullNames(false);
			NodeFactory.OutputMode = 2;
			string @or = PathUtil.Combine(by, Strings.Text210());
			this.WriteItem(AppGlobals.Project.Children, @or);
		    }
		} finally {
		    // The saved setting, the output mode and the outline flag are put back even when a mode
		    // throws.
		    DisplayOptions.FullNames(@do);
		    NodeFactory.OutputMode = 0;
		    DisplayOptions.SkipMethodBodies = false;
		}
	    } catch (System.Exception @add) {
		System.Windows.Forms.MessageBox.Show(@add.Message, Strings.Text668(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
	    }
	}
    }
    /// <summary>
    /// The module's children are its namespaces; every top-level type in them gets its own file.
    /// </summary>
    private void WriteItem(TypeList x, string y) {
	for (int by = 0; by < x.Count(); by++) {
	    TypeList @do = x.GetItem(by).Children;
	    for (int @if = 0; @if < @do.Count(); @if++) {
		this.WriteItem(@do.GetItem(@if), y);
	    }
	}
    }
    private void WriteItem(TreeItem x, string y) {
	string @as = null;
	try {
	    // y is joined to the name by plain concatenation, so it must already end with a path
	    // separator if one is needed.
	    @as = y+ x.Name + Strings.Text259();
	    using (FileBuffer by = new FileBuffer(@as, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 36863)) {
		using (System.IO.StreamWriter @do = new System.IO.StreamWriter(by, System.Text.Encoding.Default)) {
		    CodeWriter @if = MethodCompiler.Compile(x, false);
		    @if.WriteTo(@do);
		}
	    }
	    if (this.projectWriter!=null) {
		// The file is recorded in the project once it is written, so a file that fails to write
		// is not listed.
		this.projectWriter.AddFile(@as, 0);
	    }
	} catch (System.Exception @in) {
	    System.Windows.Forms.MessageBox.Show(@in.Message, Strings.Text668(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
	}
    }
    private void WriteBlobs(string x) {
	System.Collections.ArrayList y = ResourceTable.ResourcesTable.entries;
	// Slot 0 is skipped, so a table holding only that slot writes nothing.
	if (y.Count > 1) {
	    string @as = PathUtil.Combine(x, Strings.Text242());
	    for (int by = 1; by < y.Count; by++) {
		BinaryBlobCollection.BlobEntry @do = y[by] as BinaryBlobCollection.BlobEntry;
		try {
		    string @if = @as + AppGlobals.NamePool.GetAt(@do.Id);
		    using (FileBuffer @in = new FileBuffer(@if, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 36863)) {
			using (Writer @is = new Writer(@in, System.Text.Encoding.Default)) {
			    @is.Write(@do.Data);
			}
		    }
		    if (this.projectWriter!=null) {
			this.projectWriter.AddFile(@if, 1);
		    }
		} catch (System.Exception on) {
		    System.Windows.Forms.MessageBox.Show(on.Message, Strings.Text668(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
	    }
	}
    }
    private void WriteSupportFile(string x) {
	// The support file name is appended directly to the folder path, like the item files.
	string y = x + Strings.Text22() + Strings.Text259();
	if (this.projectWriter!=null) {
	    this.projectWriter.AddFile(y, 2);
	}
	SourceHeaderWriter.Save(y);
    }
}
