/*
 * Holds the view and font options as static fields and copies them to and from an OptionsObject.
 * ApplyVisualStyle pushes the menu style, toggle check marks, tree font and tree colours out to
 * the UI. Setting a field does not touch the UI; only ApplyVisualStyle does that. Full names go
 * through accessor methods that keep one earlier value for RestoreFullNames.
 */
using System.Windows.Forms;
using Crownwood.Magic.Common;
using DisSharp;

internal class DisplayOptions
{
	/// <summary>
	/// One level of undo: each FullNames(bool) call overwrites it with the value being replaced.
	/// RestoreFullNames therefore returns only to the value before the latest set.
	/// </summary>
	private static bool savedFullNames;

	internal static bool FullNames()
	{
		return fullNames;
	}

	internal static void FullNames(bool value)
	{
		savedFullNames = fullNames;
		fullNames = value;
	}

	internal static void RestoreFullNames()
	{
		fullNames = savedFullNames;
	}

	/// <summary>
	/// Copies every field that OptionsObject carries. IdeMenuStyle becomes MenuStyle.IDE or Plain,
	/// and each font is rebuilt from its name and size fields.
	/// </summary>
	internal static void SaveOptions(OptionsObject options)
	{
		options.TabSpace = TabSpace;
		options.MinEditorLength = MinEditorLength;
		options.UnicodeChars = UnicodeChars;
		options.EmptyLines = EmptyLines;
		options.SingleStatementBrace = SingleStatementBrace;
		options.Full = Full;
		options.Short = Short;
		options.Raw = Raw;
		options.Outline = Outline;
		options.Assembler = Assembler;
		options.FullNames = FullNames();
		options.HexValues = HexValues;
		options.TypeDetail = TypeDetail;
		options.SameWindow = SameWindow;
		options.AutoDecompile = AutoDecompile;
		options.RecentFiles = RecentFileCount;
		if (IdeMenuStyle)
		{
			options.MenuStyle = MenuStyle.IDE;
		}
		else
		{
			options.MenuStyle = MenuStyle.Plain;
		}
		options.TreeFont = new FontObject(TreeFontName, TreeFontSize, false);
		options.TextFont = new FontObject(TextFontName, TextFontSize, true);
	}

	/// <summary>
	/// Sets only the layout, recent-file, menu style and font values, and they match the field
	/// initializers below. The view flags in the options object are left as they are.
	/// </summary>
	internal static void ApplyDefaultOptions(OptionsObject options)
	{
		options.TabSpace = 4;
		options.MinEditorLength = 10;
		options.UnicodeChars = true;
		options.EmptyLines = true;
		options.SingleStatementBrace = false;
		options.RecentFiles = 9;
		options.MenuStyle = MenuStyle.IDE;
		options.TreeFont = new FontObject("Microsoft Sans Serif", 8.25f, false);
		options.TextFont = new FontObject("Courier New", 11f, true);
	}

	internal static void LoadOptions(OptionsObject options)
	{
		TabSpace = options.TabSpace;
		MinEditorLength = options.MinEditorLength;
		UnicodeChars = options.UnicodeChars;
		EmptyLines = options.EmptyLines;
		SingleStatementBrace = options.SingleStatementBrace;
		Full = options.Full;
		Short = options.Short;
		Raw = options.Raw;
		Outline = options.Outline;
		Assembler = options.Assembler;
		// Going through the setter stores the value from before loading, so RestoreFullNames after
		// loading returns to it.
		FullNames(options.FullNames);
		HexValues = options.HexValues;
		TypeDetail = options.TypeDetail;
		SameWindow = options.SameWindow;
		AutoDecompile = options.AutoDecompile;
		// Any stored style other than IDE maps to the plain style.
		IdeMenuStyle = (options.MenuStyle == MenuStyle.IDE);
		RecentFileCount = options.RecentFiles;
		TreeFontName = options.TreeFont.Name;
		TreeFontSize = options.TreeFont.Size;
		TextFontName = options.TextFont.Name;
		TextFontSize = options.TextFont.Size;
	}

	/// <summary>
	/// ContextMenus must be constructed first, because its menus are static fields that stay null
	/// until then.
	/// </summary>
	internal static void ApplyVisualStyle()
	{
		if (IdeMenuStyle)
		{
			Toolbar.MainMenu.Style = VisualStyle.IDE;
			ContextMenus.TreeNodeMenu.Style = VisualStyle.IDE;
			ContextMenus.CodeViewMenu.Style = VisualStyle.IDE;
		}
		else
		{
			Toolbar.MainMenu.Style = VisualStyle.Plain;
			ContextMenus.TreeNodeMenu.Style = VisualStyle.Plain;
			ContextMenus.CodeViewMenu.Style = VisualStyle.Plain;
		}
		// Reset on each toggle command sets its check mark from the option it tracks, as
		// ToggleCommand.Reset shows for its flag.
		CommandBase.ToggleFullNames.Reset();
		CommandBase.ToggleHexValues.Reset();
		CommandBase.ToggleTypeDetail.Reset();
		CommandBase.ToggleSameWindow.Reset();
		CommandBase.ToggleAutoDecompile.Reset();
		ModuleTree.treeView.Font = new System.Drawing.Font(TreeFontName, TreeFontSize);
		// Colour index 0 supplies the tree background and index 1 its text colour.
		ModuleTree.treeView.BackColor = ColorSettings.GetColor(0);
		ModuleTree.treeView.ForeColor = ColorSettings.GetColor(1);
	}

	internal static bool IdeMenuStyle = true;

	internal static string TreeFontName = "Microsoft Sans Serif";

	internal static float TreeFontSize = 8.25f;

	internal static string TextFontName = "Courier New";

	internal static float TextFontSize = 11f;

	internal static int RecentFileCount = 9;

	internal static bool HexValues = false;

	internal static bool SameWindow = false;

	internal static bool AutoDecompile = false;

	internal static int TabSpace = 4;

	internal static int MinEditorLength = 10;

	/// <summary>
	/// SaveOptions and LoadOptions do not copy IndentWithTabs, OptionFlag10 or OptionFlag11, so
	/// these keep their initial values unless set elsewhere.
	/// </summary>
	internal static bool IndentWithTabs = false;

	internal static bool UnicodeChars = true;

	internal static bool EmptyLines = true;

	internal static bool SingleStatementBrace = false;

	internal static bool TypeDetail = true;

	internal static bool OptionFlag10 = false;

	internal static bool OptionFlag11 = false;

	internal static bool Full = true;

	internal static bool Short = true;

	internal static bool Raw = false;

	internal static bool Outline = false;

	internal static bool Assembler = false;

	private static bool fullNames = false;

	internal static bool SkipMethodBodies = false;

	internal static bool SavingProject = false;

	internal static bool MarkUsedStrings = false;
}
