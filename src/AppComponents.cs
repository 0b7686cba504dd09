/// <summary>
/// Builds the main window and its controllers once at startup and keeps them in static fields that
/// the rest of the program reads. InitializeApplication creates the form first and loads the icon
/// pictures into the form's image list. It then creates the menu, tree, tab host, recent files,
/// version menu and work pump, and places the tree and tab controls in the form's panels. Last, it
/// clears pending commands, initializes command state and assigns the default setting names. Later
/// steps use objects made by earlier ones, so the order of these calls matters.
/// </summary>
internal class AppComponents
{
    internal static DisSharp.MainForm MainForm;
    internal static Toolbar MainMenuController;
    internal static ModuleTree TreeController;
    internal static DocumentTabHost DocumentTabsController;
    internal static System.Windows.Forms.StatusBar StatusBar;
    internal static RecentFilesMenu RecentFiles;
    internal static VersionMenuBuilder VersionMenu;
    internal static PendingWorkPump WorkPump;
    internal static SearchCommands Search;
    private static ToolBarBuilder toolBarBuilder;
    private static SettingsRegistry settingsRegistry;
    private static ContextMenus contextMenus;
    internal static ResourceName DefaultFontSetting;
    internal static ResourceName DefaultColorSetting;
    internal static ResourceName DefaultIconSetting;
    internal static ResourceName DefaultCursorSetting;
    internal static ResourceName DefaultLayoutSetting;
    internal static void InitializeApplication()
    {
        MainForm = new DisSharp.MainForm();
        // The image list is filled before the toolbar, tree and toolbar builder are given it, so
        // the indexes held in Icons already point at loaded pictures.
        Icons.LoadImages(MainForm.ImageList.Images);
        MainMenuController = new Toolbar(MainForm.ImageList);
        TreeController = new ModuleTree();
        DocumentTabsController = new DocumentTabHost();
        StatusBar = MainForm.StatusBar;
        RecentFiles = new RecentFilesMenu();
        VersionMenu = new VersionMenuBuilder();
        WorkPump = new PendingWorkPump();
        // Uses the static tree view only after TreeController has been created, and gives it the
        // same image list as the toolbar.
        ModuleTree.treeView.ImageList = MainForm.ImageList;
        toolBarBuilder = new ToolBarBuilder(MainForm.ToolBar, MainForm.TopPanel, MainForm.ImageList);
        settingsRegistry = new SettingsRegistry(MainForm, RecentFiles);
        contextMenus = new ContextMenus();
        Search = new SearchCommands();
        // Toolbar.MainMenu is reached through the class, not through the MainMenuController
        // instance.
        MainForm.Controls.Add(Toolbar.MainMenu);
        MainForm.LeftPanel.Controls.Add(new BorderedPanel(ModuleTree.treeView));
        MainForm.RightPanel.Controls.Add(DocumentTabHost.DocumentTabs);
        // Pending command state is cleared before CommandBase.Initialize runs, and the defaults
        // are assigned last.
        CommandHub.ClearPending();
        CommandBase.Initialize();
        ApplyDefaultSettings();
    }

    /// <summary>
    /// Each default is a fixed ResourceName taken from a shared token or name table.
    /// </summary>
    private static void ApplyDefaultSettings()
    {
        DefaultFontSetting = PrimitiveNames.BooleanName;
        DefaultColorSetting = Keywords._5;
        DefaultIconSetting = SyntaxTokens.SyntaxToken01;
        DefaultCursorSetting = KeywordTokens.Keyword02;
        DefaultLayoutSetting = KnownNames.ZeroName;
    }
}
