using System;
using System.ComponentModel;
using System.Windows.Forms;

class ProjectModule : TreeItem
{

	/// <summary>
	/// Reads a project file written by SaveAs. The reads must follow SaveAs field for field,
	/// because the stream holds values in sequence with no tags.
	/// </summary>
	internal static ModuleTree.TreeNodeItem Load(string path)
	{
		ProjectModule module = new ProjectModule(path, false); AppGlobals.SetActiveView(module); using (FileBuffer fs = new FileBuffer(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) { using (InputStream input = new InputStream(fs, System.Text.Encoding.Unicode)) {
			// SaveAs never writes string table entry 0, so count is one less than the saved table's
			// Count; a table of 5 entries stores 4 strings, appended here after the fresh table's
			// own entries.
			module.fileHeader.ReadHeader(input, path); module.records.ReadAll(input); module.LoadChildren(input, module); module.isModule = input.ReadBoolean(); module.isSystemModule = input.ReadBoolean(); module.formatVersion = input.ReadInt32(); module.options.Load(input); module.assemblyInfo.Read(input); int count = input.ReadInt32(); for (int i = 0; i < count; i ++)
			{
				module.stringTable.Intern(input.ReadString());
			}
			// Files written before the left-out types were kept end here.
			if (fs.Position < fs.Length) new ObjectSymbol().LoadChildren(input, module);
		}}
		AppComponents.WorkPump.Enqueue(module); return Initializer.BuildTree(module);
	}

	/// <summary>
	/// Opens either kind of file: one that starts with the project file's signature is read as a
	/// project, any other is taken for an assembly and rebuilt from its metadata.
	/// </summary>
	internal static ModuleTree.TreeNodeItem Open(string path)
	{
		byte[] head = new byte[4];
		int read;
		using (FileBuffer fs = new FileBuffer(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
		{
			read = fs.Read(head, 0, 4);
		}
		if (read == 4 && head[0] == 68 && head[1] == 105 && head[2] == 115 && head[3] == 35)
		{
			return Load(path);
		}
		return LoadWithRebuild(path);
	}

	internal static ModuleTree.TreeNodeItem LoadWithRebuild(string path)
	{
		// Created as unsaved, so the module flags come from the file name. The module is
		// registered with AppGlobals both before the rewrite and again after rewriteContext.Release runs.
		ProjectModule module = new ProjectModule(path, true); RewriteContext rewriteContext = new RewriteContext(path); AppGlobals.SetActiveView(module); ModuleRewriter rewriter = new ModuleRewriter(rewriteContext, module); ModuleTree.TreeNodeItem result = rewriter.Rewrite(); rewriteContext.Release(); AppGlobals.SetActiveView(module); AppComponents.WorkPump.Enqueue(module); return result;
	}
	private static string moduleExtension = Strings._239();
	private static string systemModuleName = Strings._586();
	private static string coreModuleName = Strings._97();

	private string name = null; internal string extension = null; internal string filePath = null; internal bool isUnsaved = false; internal bool isModule = false; internal bool isSystemModule = false; internal int formatVersion = 0; internal StringTable stringTable = null; internal KnownTypeTable options = null; internal RecordContext records = null; internal FlagHolder changeTracker = null; internal DisFileHeader fileHeader = null; internal ModuleMethodBodies methodBodies = null; internal AssemblyInfo assemblyInfo = null; internal ObjectSymbol assemblyInfoItem = new ObjectSymbol(); internal ObjectSymbol referencesItem = new ObjectSymbol(); internal ObjectSymbol failedMethodsItem = new ObjectSymbol(); internal ObjectSymbol resourcesItem = new ObjectSymbol(); internal ObjectSymbol nameMappingItem = new ObjectSymbol();

	internal ProjectModule(string path, bool unsaved) : base()
	{
		// The extension is lower-cased before comparison. Only an unsaved file with the module
		// extension is marked as a module. Files opened by Load are not marked here; their flags
		// are read from the stream.
		stringTable = new StringTable(); options = new KnownTypeTable(); records = new RecordContext(this); changeTracker = new FlagHolder(); fileHeader = new DisFileHeader(); methodBodies = new ModuleMethodBodies(this); assemblyInfo = new AssemblyInfo(); filePath = path; name = System.IO.Path.GetFileNameWithoutExtension(path); extension = System.IO.Path.GetExtension(path).ToLower(); isUnsaved = unsaved; if (unsaved == true && extension == moduleExtension)
		{
			// The system-module check compares the lower-cased name against two fixed names, so
			// letter case in the file name does not matter.
			isModule = true; string lowerName = name.ToLower (); if (lowerName == systemModuleName || lowerName == coreModuleName)
			{
				isSystemModule = true;
			}
		}
		else
		{
			isModule = false;
		}
	}

	internal override string Name
	{
		set { name = value; }

		get { return name; }
	}

	internal override TreeItemKind Kind
	{
		get { return TreeItemKind.Module; }
	}

	internal override ProjectModule Scope
	{
		get { return this; }
	}

	internal override int ImageIndex
	{
		get { return Icons.ModuleImage; }
	}

	internal override ItemCategory Category
	{
		get { return ItemCategory.Module; }
	}

	/// <summary>
	/// Saves the module to filePath when it is not marked unsaved, and does nothing
	/// otherwise.
	/// </summary>
	internal void SaveInPlace()
	{
		if (isUnsaved == false)
		{
			this.SaveAs (filePath);
		}
	}

	internal void SaveAs(string path)
	{
		// FileMode.Create truncates any existing file. The write order must mirror Load exactly.
		using (FileBuffer fs = new FileBuffer (path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None)) { using (Writer writer = new Writer (fs, System.Text.Encoding.Unicode)) {
			fileHeader.WriteHeader(writer); records.WriteAll(writer); this.SaveChildren(writer); writer.Write (isModule); writer.Write (isSystemModule); writer.Write (formatVersion); options.Save(writer); assemblyInfo.Write(writer); writer.Write (stringTable.Count() - 1); for (int i = 1; i < stringTable.Count(); ++ i)
			{
				writer.Write (stringTable.GetAt(i));
			}
			// The types the tree leaves out (<Module>, <PrivateImplementationDetails>) keep their
			// items, which the code that names them or their members needs.
			ObjectSymbol leftOut = new ObjectSymbol(); System.Collections.ArrayList types = records.TypeDefs.entries; for (int i = 1; i < types.Count; ++ i)
			{
				TreeItem node = (types[i] as TableBuilder.MethodEntry).Node; if (node != null && node.Parent.Children.IndexOf(node) < 0) leftOut.Children.Add(node);
			}
			leftOut.SaveChildren(writer);
		}}
		// State changes only after a complete write; if an exception occurs, the unsaved flag,
		// path and change flag keep their old values.
		isUnsaved = false; filePath = path; changeTracker.IsSet = false;
	}
}
