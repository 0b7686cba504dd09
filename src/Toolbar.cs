/// <summary>
/// Builds the main menu bar once, when the object is constructed. Each top-level menu is created by
/// AddMenu and becomes the current menu, and the AddItem overloads append entries to it. Each item
/// stores its command in Tag, and the one shared click handler calls that command's Invoke. AddItem
/// also hands the command its menu entry through CheckItem and then resets the command. Three
/// submenus and one item are kept in static fields so that other code can reach them after the bar
/// is built.
/// </summary>
internal class Toolbar {
    // The menu bar
    internal static MenuControlHost MainMenu;
    /// <summary>
    /// LibrariesSubMenu to RecentProjectsSubMenu are left empty here and are filled through these static references
    /// after the bar is built.
    /// </summary>
    internal static MenuEntry LibrariesSubMenu;
    internal static MenuEntry RecentFilesSubMenu;
    internal static MenuEntry RecentProjectsSubMenu;
    /// <summary>
    /// Holds the entry made for ItemCommand50 in the last menu.
    /// </summary>
    internal static MenuEntry TrackedItem;
    // Image list for menu
    private System.Windows.Forms.ImageList imageList;
    // Callback for handling each menu selection
    private System.EventHandler clickHandler;
    // Menu being built
    private MenuEntry currentMenu;
    // Constructor
    internal Toolbar(System.Windows.Forms.ImageList images) {
	// The image list must be set before BuildMenus runs, because every AddItem passes it to the
	// new entry.
	imageList = images;
	// MainMenu is static, so each new Toolbar replaces the bar held by any earlier one.
	MainMenu = new MenuControlHost();
	// Set callback for handling each menu command selection
	clickHandler += new System.EventHandler(this.OnItemClick);
	this.BuildMenus();
    }
    // Selected a specific menu item
    private void OnItemClick(object sender, System.EventArgs e) {
	// Items whose Tag holds no CommandBase do nothing when clicked.
	MenuEntry entry = sender as MenuEntry;
	CommandBase command = entry.Tag as CommandBase;
	if (command != null) {
	    command.Invoke();
	}
    }
    // Makes the specified menu
    private void AddMenu(string text) {
	// The new menu receives every AddItem, AddSubMenu and AddSeparator call until the next
	// AddMenu.
	currentMenu = new MenuEntry(text);
	MainMenu.MenuCommands.Add(currentMenu);
    }
    // Makes the specified item
    private MenuEntry AddItem(string text, int imageIndex, System.Windows.Forms.Shortcut shortcut, CommandBase command) {
	// Each entry gets the shared image list and click handler, and its command is stored in Tag
	// for OnItemClick.
	MenuEntry entry = new MenuEntry(text, imageList, imageIndex, shortcut, clickHandler);
	entry.Tag = command;
	currentMenu.MenuCommands.Add(entry);
	// The command receives a link back to its entry before Reset is called on it.
	command.CheckItem = entry;
	command.Reset();
	return entry;
    }
    private MenuEntry AddItem(string text, int imageIndex, CommandBase command) {
	return this.AddItem(text, imageIndex, System.Windows.Forms.Shortcut.None, command);
    }
    private MenuEntry AddItem(string text, System.Windows.Forms.Shortcut shortcut, CommandBase command) {
	// When no image is given the index is -1, and when no shortcut is given it is Shortcut.None.
	return this.AddItem(text, -1, shortcut, command);
    }
    private MenuEntry AddItem(string text, CommandBase command) {
	return this.AddItem(text, -1, System.Windows.Forms.Shortcut.None, command);
    }
    // Makes a popup menu
    private MenuEntry AddSubMenu(string text) {
	// The submenu is added to the current menu but does not become current, so later items still
	// go to the parent menu.
	MenuEntry popup = new MenuEntry(text);
	currentMenu.MenuCommands.Add(popup);
	return popup;
    }
    // Makes a separator
    private void AddSeparator() {
	// A separator is an entry whose text is a single hyphen.
	currentMenu.MenuCommands.Add(new MenuEntry("-"));
    }
    // Makes a menu
    private void BuildMenus() {
	// Menus are built in display order: each AddMenu starts a new top-level menu, and its items
	// and separators follow in the order they appear here.
	this.AddMenu(Strings.Text51());
	this.AddItem(Strings.Text392(), Icons.ModuleImage, System.Windows.Forms.Shortcut.CtrlL, CommandBase.OpenAssembly);
	LibrariesSubMenu = this.AddSubMenu(Strings.Text37());
	this.AddItem(Strings.Text477(), Icons.CloseModuleImage, System.Windows.Forms.Shortcut.CtrlU, CommandBase.UnloadModule);
	this.AddItem(Strings.Text420(), CommandBase.SaveViewText);
	RecentFilesSubMenu = this.AddSubMenu(Strings.Text92());
	this.AddSeparator();
	this.AddItem(Strings.Text503(), Icons.OpenProjectImage, System.Windows.Forms.Shortcut.CtrlO, CommandBase.OpenProject);
	this.AddItem(Strings.Text660(), Icons.SaveProjectImage, System.Windows.Forms.Shortcut.CtrlS, CommandBase.SaveProject);
	this.AddItem(Strings.Text635(), CommandBase.SaveProjectAs);
	RecentProjectsSubMenu = this.AddSubMenu(Strings.Text292());
	this.AddSeparator();
	// Exit, on Alt+F4, is the last item of the first menu.
	this.AddItem(Strings.Text139(), System.Windows.Forms.Shortcut.AltF4, CommandBase.Exit);
	// The second menu holds copy, select all, find, and the view toggles.
	this.AddMenu(Strings.Text757());
	this.AddItem(Strings.Text817(), Icons.CopyImage, System.Windows.Forms.Shortcut.CtrlC, CommandBase.Copy);
	this.AddItem(Strings.Text627(), CommandBase.SelectAll);
	this.AddItem(Strings.FindMenuText(), System.Windows.Forms.Shortcut.CtrlF, CommandBase.Find);
	this.AddItem(Strings.FindAgainMenuText(), System.Windows.Forms.Shortcut.CtrlG, CommandBase.FindAgain);
	this.AddSeparator();
	this.AddItem(Strings.Text526(), System.Windows.Forms.Shortcut.F12, CommandBase.ToggleTreePanel);
	this.AddItem(Strings.Text499(), System.Windows.Forms.Shortcut.CtrlN, CommandBase.ToggleFullNames);
	this.AddItem(Strings.Text730(), System.Windows.Forms.Shortcut.CtrlH, CommandBase.ToggleHexValues);
	this.AddItem(Strings.Text505(), System.Windows.Forms.Shortcut.CtrlT, CommandBase.ToggleTypeDetail);
	this.AddItem(Strings.Text801(), System.Windows.Forms.Shortcut.CtrlW, CommandBase.ToggleSameWindow);
	this.AddItem(Strings.Text844(), System.Windows.Forms.Shortcut.CtrlD, CommandBase.ToggleAutoDecompile);
	this.AddMenu(Strings.Text837());
	// The third menu puts ItemCommand18 first. The used-by items follow on F3 with Ctrl and Alt
	// variants, then the uses items on F2 with the same pattern.
	this.AddItem(Strings.Text17(), Icons.ImageIndex40, System.Windows.Forms.Shortcut.F4, CommandBase.ItemCommand18);
	this.AddSeparator();
	this.AddItem(Strings.Text578(), Icons.UsedByInTypeImage, System.Windows.Forms.Shortcut.F3, CommandBase.UsedByInType);
	this.AddItem(Strings.Text336(), Icons.UsedByInNamespaceImage, System.Windows.Forms.Shortcut.CtrlF3, CommandBase.UsedByInNamespace);
	this.AddItem(Strings.Text834(), Icons.UsedByInModuleImage, System.Windows.Forms.Shortcut.AltF3, CommandBase.UsedByInModule);
	this.AddSeparator();
	this.AddItem(Strings.Text536(), Icons.UsesInTypeImage, System.Windows.Forms.Shortcut.F2, CommandBase.UsesInType);
	this.AddItem(Strings.Text780(), Icons.UsesInNamespaceImage, System.Windows.Forms.Shortcut.CtrlF2, CommandBase.UsesInNamespace);
	this.AddItem(Strings.Text488(), Icons.UsesInModuleImage, System.Windows.Forms.Shortcut.AltF2, CommandBase.UsesInModule);
	this.AddMenu(Strings.Text202());
	this.AddItem(Strings.Text80(), Icons.EntryPointImage, System.Windows.Forms.Shortcut.F11, CommandBase.GoToEntryPoint);
	this.AddSeparator();
	this.AddItem(Strings.Text646(), Icons.ExportImage, CommandBase.ExportProject);
	this.AddItem(Strings.Text94(), Icons.ImageIndex25, CommandBase.ListReferences);
	this.AddItem(Strings.Text685(), Icons.ImageIndex57, CommandBase.ListResources);
	this.AddItem(Strings.Text277(), CommandBase.ShowAssemblyInfo);
	this.AddSeparator();
	this.AddItem(Strings.Text609(), CommandBase.ListFailedMethods);
	this.AddMenu(Strings.Text136());
	// The class and method menus share two item texts, Text550 and Text36, but map them to
	// different commands, on F5 and F6 shortcuts respectively.
	this.AddItem(Strings.Text550(), Icons.ImageIndex2, System.Windows.Forms.Shortcut.F5, CommandBase.DecompileClass);
	this.AddItem(Strings.Text36(), System.Windows.Forms.Shortcut.CtrlF5, CommandBase.DecompileClassRaw);
	this.AddItem(Strings.Text821(), System.Windows.Forms.Shortcut.ShiftF5, CommandBase.ClassOutline);
	this.AddItem(Strings.Text417(), System.Windows.Forms.Shortcut.AltF5, CommandBase.ClassIlListing);
	this.AddMenu(Strings.Text763());
	this.AddItem(Strings.Text550(), Icons.ImageIndex16, System.Windows.Forms.Shortcut.F6, CommandBase.DecompileMethod);
	this.AddItem(Strings.Text36(), System.Windows.Forms.Shortcut.CtrlF6, CommandBase.DecompileMethodRaw);
	this.AddItem(Strings.Text417(), Icons.ImageIndex37, System.Windows.Forms.Shortcut.AltF6, CommandBase.MethodIlListing);
	this.AddMenu(Strings.Text218());
	this.AddItem(Strings.Text408(), CommandBase.RenameInvalidNames);
	this.AddItem(Strings.Text133(), CommandBase.SaveNameMappings);
	this.AddSeparator();
	this.AddItem(Strings.Text389(), Icons.OptionsImage, CommandBase.ShowOptions);
	this.AddMenu(Strings.Text52());
	this.AddItem(Strings.Text307(), Icons.ImageIndex49, CommandBase.ItemCommand49);
	this.AddSeparator();
	this.AddItem(Strings.Text53(), Icons.HelpImage, CommandBase.OpenHelp);
	this.AddItem(Strings.Text178(), Icons.ImageIndex52, CommandBase.ItemCommand52);
	this.AddSeparator();
	// The returned entry is kept so that other code can reach this item after the menus are built.
	TrackedItem = this.AddItem(Strings.Text306(), CommandBase.ItemCommand50);
	this.AddItem(Strings.Text352(), CommandBase.ItemCommand53);
    }
}
