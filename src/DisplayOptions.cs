using System.Windows.Forms;
using Crownwood.Magic.Common;
using DisSharp;

/// <summary>
/// Global display settings, copied to and from the saved options object.
/// </summary>
internal class DisplayOptions
{
	private static bool savedFullNames;

	internal static bool FullNames()
	{
		return fullNames;
	}

	/// <summary>
	/// Setting saves the old value once, so only one level can be restored.
	/// </summary>
	internal static void FullNames(bool x)
	{
		savedFullNames = fullNames;
		fullNames = x;
	}

	internal static void RestoreFullNames()
	{
		fullNames = savedFullNames;
	}

	internal static void SaveOptions(OptionsObject x)
	{
		x.TabSpace = TabSpace;
		x.MinEditorLength = MinEditorLength;
		x.UnicodeChars = UnicodeChars;
		x.EmptyLines = EmptyLines;
		x.SingleStatementBrace = SingleStatementBrace;
		x.Full = Full;
		x.Short = Short;
		x.Raw = Raw;
		x.Outline = Outline;
		x.Assembler = Assembler;
		x.FullNames = FullNames();
		x.HexValues = HexValues;
		x.TypeDetail = TypeDetail;
		x.SameWindow = SameWindow;
		x.AutoDecompile = AutoDecompile;
		x.RecentFiles = RecentFileCount;
		if (IdeMenuStyle)
		{
			x.MenuStyle = MenuStyle.IDE;
		}
		else
		{
			x.MenuStyle = MenuStyle.Plain;
		}
		x.TreeFont = new FontObject(TreeFontName, TreeFontSize, false);
		x.TextFont = new FontObject(TextFontName, TextFontSize, true);
	}

	/// <summary>
	/// Sets only the layout, menu and font defaults; the view-mode flags are left unchanged.
	/// </summary>
	internal static void ApplyDefaultOptions(OptionsObject x)
	{
		x.TabSpace = 4;
		x.MinEditorLength = 10;
		x.UnicodeChars = true;
		x.EmptyLines = true;
		x.SingleStatementBrace = false;
		x.RecentFiles = 9;
		x.MenuStyle = MenuStyle.IDE;
		x.TreeFont = new FontObject("Microsoft Sans Serif", 8.25f, false);
		x.TextFont = new FontObject("Courier New", 11f, true);
	}

	internal static void LoadOptions(OptionsObject x)
	{
		TabSpace = x.TabSpace;
		MinEditorLength = x.MinEditorLength;
		UnicodeChars = x.UnicodeChars;
		EmptyLines = x.EmptyLines;
		SingleStatementBrace = x.SingleStatementBrace;
		Full = x.Full;
		Short = x.Short;
		Raw = x.Raw;
		Outline = x.Outline;
		Assembler = x.Assembler;
		FullNames(x.FullNames);
		HexValues = x.HexValues;
		TypeDetail = x.TypeDetail;
		SameWindow = x.SameWindow;
		AutoDecompile = x.AutoDecompile;
		// Only the IDE value selects IDE style; any other value gives plain.
		IdeMenuStyle = (x.MenuStyle == MenuStyle.IDE);
		RecentFileCount = x.RecentFiles;
		TreeFontName = x.TreeFont.Name;
		TreeFontSize = x.TreeFont.Size;
		TextFontName = x.TextFont.Name;
		TextFontSize = x.TextFont.Size;
	}

	internal static void ApplyVisualStyle()
	{
		if (IdeMenuStyle)
		{
			Toolbar.MainMenu.Style = VisualStyle.IDE;
			ContextMenus.EditorMenu.Style = VisualStyle.IDE;
			ContextMenus.TreeMenu.Style = VisualStyle.IDE;
		}
		else
		{
			Toolbar.MainMenu.Style = VisualStyle.Plain;
			ContextMenus.EditorMenu.Style = VisualStyle.Plain;
			ContextMenus.TreeMenu.Style = VisualStyle.Plain;
		}
		// These commands are reset so their checked state follows the new settings.
		CommandBase.ItemCommand11.Reset();
		CommandBase.ItemCommand12.Reset();
		CommandBase.ItemCommand13.Reset();
		CommandBase.ItemCommand14.Reset();
		CommandBase.ItemCommand15.Reset();
		((Control)TreeNavigator2.treeView).Font = new System.Drawing.Font(TreeFontName, TreeFontSize);
		((Control)TreeNavigator2.treeView).BackColor = ColorSettings.GetColor(0);
		((Control)TreeNavigator2.treeView).ForeColor = ColorSettings.GetColor(1);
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

	internal static bool OptionFlag5 = false;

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

	internal static bool OptionFlag19 = false;

	internal static bool OptionFlag20 = false;

	internal static bool OptionFlag21 = false;
}
