/*
 * Builds the code view and tree node popup menus and routes each item's click to the Run of the
 * matching CommandBase command. The constructor fills the static menu and item fields, so it must
 * run before SetCopyEnabled, UpdateTreeNodeMenu or DisplayOptions.ApplyVisualStyle touch them. It
 * must also run after AppComponents.MainForm exists, because items with images take that form's
 * ImageList.
 */
using System;
using Crownwood.Magic.Menus;

/// <summary>
/// Builds the tree node and code view popup menus once and keeps the items static so other code
/// can enable or disable them.
/// </summary>
internal class ContextMenus
{
	/// <summary>
	/// Static so that DisplayOptions.ApplyVisualStyle can set the menu style without holding an
	/// instance.
	/// </summary>
	internal static PopupMenu TreeNodeMenu;

	internal static PopupMenu CodeViewMenu;

	/// <summary>
	/// The item fields are kept so the static enable methods can reach them after the constructor
	/// returns.
	/// </summary>
	private static MenuEntry copyItem;

	private static MenuEntry selectAllItem;

	private static MenuEntry saveTextItem;

	private static MenuEntry decompileClassItem;

	private static MenuEntry decompileMethodItem;

	private static MenuEntry methodIlListingItem;

	private static MenuEntry saveProjectItem;

	private static MenuEntry unloadItem;

	internal ContextMenus()
	{
		CodeViewMenu = new PopupMenu();
		copyItem = CreateItem(Strings.OpenText(), Icons.CopyImage, OnCopy);
		selectAllItem = CreateItem(Strings.CloseText(), OnSelectAll);
		saveTextItem = CreateItem(Strings.ExitText(), OnSaveText);
		CodeViewMenu.MenuCommands.AddRange(new MenuEntry[]
		{
			copyItem,
			selectAllItem,
			CreateSeparator(),
			saveTextItem
		});
		TreeNodeMenu = new PopupMenu();
		decompileClassItem = CreateItem(Strings.FindText(), Icons.ImageIndex2, OnDecompileClass);
		decompileMethodItem = CreateItem(Strings.GotoText(), Icons.ImageIndex16, OnDecompileMethod);
		methodIlListingItem = CreateItem(Strings.HelpText(), Icons.ImageIndex37, OnMethodIlListing);
		saveProjectItem = CreateItem(Strings.OptionsText(), Icons.SaveProjectImage, OnSaveProject);
		unloadItem = CreateItem(Strings.AboutText(), Icons.CloseModuleImage, OnUnload);
		TreeNodeMenu.MenuCommands.AddRange(new MenuEntry[]
		{
			decompileClassItem,
			decompileMethodItem,
			methodIlListingItem,
			CreateSeparator(),
			saveProjectItem,
			unloadItem
		});
	}

	private MenuEntry CreateItem(string text, EventHandler handler)
	{
		return new MenuEntry(text, handler);
	}

	/// <summary>
	/// Image indexes refer to the main form's shared image list.
	/// </summary>
	private MenuEntry CreateItem(string text, int imageIndex, EventHandler handler)
	{
		return new MenuEntry(text, AppComponents.MainForm.ImageList, imageIndex, handler);
	}

	/// <summary>
	/// The text "-" marks a separator, the same test MenuItemState applies to a command's text.
	/// </summary>
	private MenuEntry CreateSeparator()
	{
		return new MenuEntry("-");
	}

	/// <summary>
	/// Each handler ignores sender and event arguments and only runs its command, so the command
	/// decides whether anything happens.
	/// </summary>
	private void OnCopy(object sender, EventArgs e)
	{
		CommandBase.Copy.Run();
	}

	private void OnSelectAll(object sender, EventArgs e)
	{
		CommandBase.SelectAll.Run();
	}

	private void OnSaveText(object sender, EventArgs e)
	{
		CommandBase.SaveViewText.Run();
	}

	/// <summary>
	/// Has the same effect as assigning enabled straight to the copy item.
	/// </summary>
	internal static void SetCopyEnabled(bool enabled)
	{
		if (enabled)
		{
			copyItem.Enabled = true;
			return;
		}
		copyItem.Enabled = false;
	}

	private void OnDecompileClass(object sender, EventArgs e)
	{
		CommandBase.DecompileClass.Run();
	}

	private void OnDecompileMethod(object sender, EventArgs e)
	{
		CommandBase.DecompileMethod.Run();
	}

	private void OnMethodIlListing(object sender, EventArgs e)
	{
		CommandBase.MethodIlListing.Run();
	}

	private void OnSaveProject(object sender, EventArgs e)
	{
		CommandBase.SaveProject.Run();
	}

	private void OnUnload(object sender, EventArgs e)
	{
		CommandBase.UnloadModule.Run();
	}

	/// <summary>
	/// When the command hub is empty every tree node item is disabled; otherwise save project and
	/// unload stay on and the rest follow the selected item.
	/// </summary>
	internal static void UpdateTreeNodeMenu(bool onNode)
	{
		if (CommandHub.IsEmpty())
		{
			decompileClassItem.Enabled = false;
			decompileMethodItem.Enabled = false;
			methodIlListingItem.Enabled = false;
			saveProjectItem.Enabled = false;
			unloadItem.Enabled = false;
			return;
		}
		// When onNode is false, the three item-specific entries are disabled whatever the selected
		// item is.
		if (onNode)
		{
			// The method IL listing shares the IsRelevant check with decompile method.
			decompileClassItem.Enabled = AppGlobals.SelectedItem.IsPersistent;
			decompileMethodItem.Enabled = AppGlobals.SelectedItem.IsRelevant;
			methodIlListingItem.Enabled = AppGlobals.SelectedItem.IsRelevant;
		}
		else
		{
			decompileClassItem.Enabled = false;
			decompileMethodItem.Enabled = false;
			methodIlListingItem.Enabled = false;
		}
		saveProjectItem.Enabled = true;
		unloadItem.Enabled = true;
	}
}
