using System;
using Crownwood.Magic.Menus;

/// <summary>
/// Builds the tree and editor popup menus once and keeps the items static so other code can enable
/// or disable them.
/// </summary>
internal class ContextMenus
{
	internal static PopupMenu EditorMenu;

	internal static PopupMenu TreeMenu;

	private static MenuEntry openItem;

	private static MenuEntry closeItem;

	private static MenuEntry exitItem;

	private static MenuEntry findItem;

	private static MenuEntry gotoItem;

	private static MenuEntry helpItem;

	private static MenuEntry optionsItem;

	private static MenuEntry aboutItem;

	/// <summary>
	/// Constructing an instance replaces both static menus, so it should run once before any static
	/// setter is called.
	/// </summary>
	internal ContextMenus()
	{
		TreeMenu = new PopupMenu();
		openItem = CreateItem(Strings.OpenText(), Icons.ImageIndex38, OnOpen);
		closeItem = CreateItem(Strings.CloseText(), OnClose);
		exitItem = CreateItem(Strings.ExitText(), OnExit);
		TreeMenu.MenuCommands.AddRange(new MenuEntry[]
		{
			openItem,
			closeItem,
			CreateSeparator(),
			exitItem
		});
		EditorMenu = new PopupMenu();
		findItem = CreateItem(Strings.FindText(), Icons.ImageIndex2, OnFind);
		gotoItem = CreateItem(Strings.GotoText(), Icons.ImageIndex16, OnGoto);
		helpItem = CreateItem(Strings.HelpText(), Icons.ImageIndex37, OnHelp);
		optionsItem = CreateItem(Strings.OptionsText(), Icons.ImageIndex58, OnOptions);
		aboutItem = CreateItem(Strings.AboutText(), Icons.ImageIndex63, OnAbout);
		EditorMenu.MenuCommands.AddRange(new MenuEntry[]
		{
			findItem,
			gotoItem,
			helpItem,
			CreateSeparator(),
			optionsItem,
			aboutItem
		});
	}

	private MenuEntry CreateItem(string x, EventHandler y)
	{
		return new MenuEntry(x, y);
	}

	/// <summary>
	/// The int selects an image from the shared menu image list.
	/// </summary>
	private MenuEntry CreateItem(string x, int y, EventHandler a)
	{
		return new MenuEntry(x, Resources2.MainForm.ImageList, y, a);
	}

	private MenuEntry CreateSeparator()
	{
		// A MenuEntry whose text is "-" is drawn as a separator line.
		return new MenuEntry("-");
	}

	private void OnOpen(object x, EventArgs y)
	{
		CommandBase.ItemCommand08.Run();
	}

	private void OnClose(object x, EventArgs y)
	{
		CommandBase.ItemCommand09.Run();
	}

	private void OnExit(object x, EventArgs y)
	{
		CommandBase.ItemCommand03.Run();
	}

	internal static void SetOpenEnabled(bool x)
	{
		if (x)
		{
			openItem.Enabled = true;
			return;
		}
		openItem.Enabled = false;
	}

	private void OnFind(object x, EventArgs y)
	{
		CommandBase.ItemCommand33.Run();
	}

	private void OnGoto(object x, EventArgs y)
	{
		CommandBase.ItemCommand38.Run();
	}

	private void OnHelp(object x, EventArgs y)
	{
		CommandBase.ItemCommand40.Run();
	}

	private void OnOptions(object x, EventArgs y)
	{
		CommandBase.ItemCommand05.Run();
	}

	private void OnAbout(object x, EventArgs y)
	{
		CommandBase.ItemCommand02.Run();
	}

	/// <summary>
	/// When the command hub is empty every editor item is disabled; otherwise options and about
	/// stay on and the rest follow the active view.
	/// </summary>
	internal static void UpdateEditorMenu(bool x)
	{
		if (CommandHub.IsEmpty())
		{
			findItem.Enabled = false;
			gotoItem.Enabled = false;
			helpItem.Enabled = false;
			optionsItem.Enabled = false;
			aboutItem.Enabled = false;
			return;
		}
		if (x)
		{
			// Help shares the navigation check with goto.
			findItem.Enabled = AppGlobals.ActiveView.IsPersistent;
			gotoItem.Enabled = AppGlobals.ActiveView.IsRelevant;
			helpItem.Enabled = AppGlobals.ActiveView.IsRelevant;
		}
		else
		{
			findItem.Enabled = false;
			gotoItem.Enabled = false;
			helpItem.Enabled = false;
		}
		optionsItem.Enabled = true;
		aboutItem.Enabled = true;
	}
}
