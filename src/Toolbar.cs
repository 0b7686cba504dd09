/// <summary>
/// Owns the static main menu and its tracked submenus and item, and builds every entry once when
/// constructed.
/// </summary>
internal class Toolbar {
    // The menu bar
    internal static MenuControlHost MainMenu;
    /// <summary>
    /// SubMenu1 to SubMenu3 are left empty here and are filled through these static references
    /// after the bar is built.
    /// </summary>
    internal static MenuEntry SubMenu1;
    internal static MenuEntry SubMenu2;
    internal static MenuEntry SubMenu3;
    /// <summary>
    /// Holds the entry built for ItemCommand50, so its check state can be reached later without
    /// searching the menu.
    /// </summary>
    internal static MenuEntry TrackedItem;
    // Image list for menu
    private System.Windows.Forms.ImageList imageList;
    // Callback for handling each menu selection
    private System.EventHandler clickHandler;
    // Menu being built
    private MenuEntry currentMenu;
    // Constructor
    internal Toolbar(System.Windows.Forms.ImageList x) {
	imageList = x;
	MainMenu = new MenuControlHost();
	// Set callback for handling each menu command selection
	clickHandler += new System.EventHandler(this.OnItemClick);
	// The click handler must be attached before building, because each entry copies the delegate
	// when it is created.
	this.BuildMenus();
    }
    // Selected a specific menu item
    private void OnItemClick(object x, System.EventArgs y) {
	// Every item built here is a MenuEntry carrying a CommandBase in Tag, so the cast is expected
	// to succeed.
	MenuEntry @as = x as MenuEntry;
	CommandBase by = @as.Tag as CommandBase;
	// Separators and popups carry no command in Tag, so selecting them does nothing.
	if (by != null) {
	    by.Invoke();
	}
    }
    // Makes the specified menu
    private void AddMenu(string x) {
	// Items added after this call go under the new top-level menu until the next AddMenu.
	currentMenu = new MenuEntry(x);
	MainMenu.MenuCommands.Add(currentMenu);
    }
    // Makes the specified item
    private MenuEntry AddItem(string x, int y, System.Windows.Forms.Shortcut @as, CommandBase by) {
	// An image index of -1 means the item has no icon.
	MenuEntry res = new MenuEntry(x, imageList, y, @as, clickHandler);
	res.Tag = by;
	// Each command is told which entry shows it, and Reset is called so the entry starts in the
	// command's initial state.
	currentMenu.MenuCommands.Add(res);
	by.CheckItem = res;
	by.Reset();
	return res;
    }
    private MenuEntry AddItem(string x, int y, CommandBase @as) {
	return this.AddItem(x, y, System.Windows.Forms.Shortcut.None, @as);
    }
    private MenuEntry AddItem(string x, System.Windows.Forms.Shortcut y, CommandBase @as) {
	return this.AddItem(x, -1, y, @as);
    }
    private MenuEntry AddItem(string x, CommandBase y) {
	return this.AddItem(x, -1, System.Windows.Forms.Shortcut.None, y);
    }
    // Makes a popup menu
    private MenuEntry AddSubMenu(string x) {
	// The popup is returned without becoming the current menu, so the items that follow still go
	// into the enclosing menu.
	MenuEntry y = new MenuEntry(x);
	currentMenu.MenuCommands.Add(y);
	return y;
    }
    // Makes a separator
    private void AddSeparator() {
	// A caption of "-" is drawn as a separator line.
	currentMenu.MenuCommands.Add(new MenuEntry("-"));
    }
    // Makes a menu
    private void BuildMenus() {
	// Items land in the most recently added menu, so this call order fixes the menu layout.
	// AddItem needs a menu to exist first.
	this.AddMenu(Strings.Text51());
	this.AddItem(Strings.Text392(), Icons.ImageIndex19, System.Windows.Forms.Shortcut.CtrlL, CommandBase.ItemCommand01);
	SubMenu1 = this.AddSubMenu(Strings.Text37());
	this.AddItem(Strings.Text477(), Icons.ImageIndex63, System.Windows.Forms.Shortcut.CtrlU, CommandBase.ItemCommand02);
	this.AddItem(Strings.Text420(), CommandBase.ItemCommand03);
	SubMenu2 = this.AddSubMenu(Strings.Text92());
	this.AddSeparator();
	this.AddItem(Strings.Text503(), Icons.ImageIndex53, System.Windows.Forms.Shortcut.CtrlO, CommandBase.ItemCommand04);
	this.AddItem(Strings.Text660(), Icons.ImageIndex58, System.Windows.Forms.Shortcut.CtrlS, CommandBase.ItemCommand05);
	this.AddItem(Strings.Text635(), CommandBase.ItemCommand06);
	SubMenu3 = this.AddSubMenu(Strings.Text292());
	this.AddSeparator();
	this.AddItem(Strings.Text139(), System.Windows.Forms.Shortcut.AltF4, CommandBase.ItemCommand07);
	this.AddMenu(Strings.Text757());
	this.AddItem(Strings.Text817(), Icons.ImageIndex38, System.Windows.Forms.Shortcut.CtrlC, CommandBase.ItemCommand08);
	this.AddItem(Strings.Text627(), CommandBase.ItemCommand09);
	this.AddItem(Strings.FindMenuText(), System.Windows.Forms.Shortcut.CtrlF, CommandBase.ItemCommand43);
	this.AddItem(Strings.FindAgainMenuText(), System.Windows.Forms.Shortcut.CtrlG, CommandBase.ItemCommand44);
	this.AddSeparator();
	this.AddItem(Strings.Text526(), System.Windows.Forms.Shortcut.F12, CommandBase.ItemCommand10);
	this.AddItem(Strings.Text499(), System.Windows.Forms.Shortcut.CtrlN, CommandBase.ItemCommand11);
	this.AddItem(Strings.Text730(), System.Windows.Forms.Shortcut.CtrlH, CommandBase.ItemCommand12);
	this.AddItem(Strings.Text505(), System.Windows.Forms.Shortcut.CtrlT, CommandBase.ItemCommand13);
	this.AddItem(Strings.Text801(), System.Windows.Forms.Shortcut.CtrlW, CommandBase.ItemCommand14);
	this.AddItem(Strings.Text844(), System.Windows.Forms.Shortcut.CtrlD, CommandBase.ItemCommand15);
	this.AddMenu(Strings.Text837());
	this.AddItem(Strings.Text17(), Icons.ImageIndex40, System.Windows.Forms.Shortcut.F4, CommandBase.ItemCommand18);
	this.AddSeparator();
	this.AddItem(Strings.Text578(), Icons.ImageIndex41, System.Windows.Forms.Shortcut.F3, CommandBase.ItemCommand19);
	this.AddItem(Strings.Text336(), Icons.ImageIndex42, System.Windows.Forms.Shortcut.CtrlF3, CommandBase.ItemCommand20);
	this.AddItem(Strings.Text834(), Icons.ImageIndex43, System.Windows.Forms.Shortcut.AltF3, CommandBase.ItemCommand21);
	this.AddSeparator();
	this.AddItem(Strings.Text536(), Icons.ImageIndex44, System.Windows.Forms.Shortcut.F2, CommandBase.ItemCommand22);
	this.AddItem(Strings.Text780(), Icons.ImageIndex45, System.Windows.Forms.Shortcut.CtrlF2, CommandBase.ItemCommand23);
	this.AddItem(Strings.Text488(), Icons.ImageIndex46, System.Windows.Forms.Shortcut.AltF2, CommandBase.ItemCommand24);
	this.AddMenu(Strings.Text202());
	this.AddItem(Strings.Text80(), Icons.ImageIndex61, System.Windows.Forms.Shortcut.F11, CommandBase.ItemCommand25);
	this.AddSeparator();
	this.AddItem(Strings.Text646(), Icons.ImageIndex47, CommandBase.ItemCommand27);
	this.AddItem(Strings.Text94(), Icons.ImageIndex25, CommandBase.ItemCommand30);
	this.AddItem(Strings.Text685(), Icons.ImageIndex57, CommandBase.ItemCommand31);
	this.AddItem(Strings.Text277(), CommandBase.ItemCommand29);
	this.AddSeparator();
	this.AddItem(Strings.Text609(), CommandBase.ItemCommand32);
	this.AddMenu(Strings.Text136());
	this.AddItem(Strings.Text550(), Icons.ImageIndex2, System.Windows.Forms.Shortcut.F5, CommandBase.ItemCommand33);
	this.AddItem(Strings.Text36(), System.Windows.Forms.Shortcut.CtrlF5, CommandBase.ItemCommand34);
	this.AddItem(Strings.Text821(), System.Windows.Forms.Shortcut.ShiftF5, CommandBase.ItemCommand35);
	this.AddItem(Strings.Text417(), System.Windows.Forms.Shortcut.AltF5, CommandBase.ItemCommand36);
	this.AddMenu(Strings.Text763());
	// The same captions as the previous menu are reused, but they are tied to different commands
	// and F6 shortcuts.
	this.AddItem(Strings.Text550(), Icons.ImageIndex16, System.Windows.Forms.Shortcut.F6, CommandBase.ItemCommand38);
	this.AddItem(Strings.Text36(), System.Windows.Forms.Shortcut.CtrlF6, CommandBase.ItemCommand39);
	this.AddItem(Strings.Text417(), Icons.ImageIndex37, System.Windows.Forms.Shortcut.AltF6, CommandBase.ItemCommand40);
	this.AddMenu(Strings.Text218());
	this.AddItem(Strings.Text408(), CommandBase.ItemCommand41);
	this.AddItem(Strings.Text133(), CommandBase.ItemCommand42);
	this.AddSeparator();
	this.AddItem(Strings.Text389(), Icons.ImageIndex54, CommandBase.ItemCommand48);
	this.AddMenu(Strings.Text52());
	this.AddItem(Strings.Text307(), Icons.ImageIndex49, CommandBase.ItemCommand49);
	this.AddSeparator();
	this.AddItem(Strings.Text53(), Icons.ImageIndex51, CommandBase.ItemCommand51);
	this.AddItem(Strings.Text178(), Icons.ImageIndex52, CommandBase.ItemCommand52);
	this.AddSeparator();
	TrackedItem = this.AddItem(Strings.Text306(), CommandBase.ItemCommand50);
	this.AddItem(Strings.Text352(), CommandBase.ItemCommand53);
    }
}
