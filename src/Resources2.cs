internal class Resources2
{
    internal static DisSharp.MainForm MainForm;
    internal static Toolbar ToolbarController;
    internal static TreeNavigator2 StatusController;
    internal static DocumentTabHost DocumentTabsController;
    internal static System.Windows.Forms.StatusBar StatusBar;
    internal static RecentFilesMenu ActionCatalog;
    internal static VersionMenuBuilder CommandPanel;
    internal static PendingWorkPump NavigationPanel;
    internal static SearchCommands SearchPanel;
    private static ToolBarBuilder toolBarBuilder;
    private static SettingsRegistry settingsRegistry;
    private static ContextMenus contextMenus;
    internal static ResourceName DefaultFontSetting;
    internal static ResourceName DefaultColorSetting;
    internal static ResourceName DefaultIconSetting;
    internal static ResourceName DefaultCursorSetting;
    internal static ResourceName DefaultLayoutSetting;
    /// <summary>
    /// Order matters. Images go into the shared ImageList before the toolbar and tree use it. Each
    /// controller is built before the static control it creates is added to a panel. Default
    /// settings are applied last.
    /// </summary>
    internal static void InitializeApplication()
    {
        MainForm = new DisSharp.MainForm();
        Icons.LoadImages(MainForm.ImageList.Images);
        ToolbarController = new Toolbar(MainForm.ImageList);
        StatusController = new TreeNavigator2();
        DocumentTabsController = new DocumentTabHost();
        StatusBar = MainForm.StatusBar;
        ActionCatalog = new RecentFilesMenu();
        CommandPanel = new VersionMenuBuilder();
        NavigationPanel = new PendingWorkPump();
        TreeNavigator2.treeView.ImageList = MainForm.ImageList;
        toolBarBuilder = new ToolBarBuilder(MainForm.ToolBar, MainForm.TopPanel, MainForm.ImageList);
        settingsRegistry = new SettingsRegistry(MainForm, ActionCatalog);
        contextMenus = new ContextMenus();
        SearchPanel = new SearchCommands();
        MainForm.Controls.Add(Toolbar.MainMenu);
        MainForm.LeftPanel.Controls.Add(new BorderedPanel(TreeNavigator2.treeView));
        // DocumentTabs is only created by the DocumentTabHost constructor, so this line must
        // follow that construction.
        MainForm.RightPanel.Controls.Add(DocumentTabHost.DocumentTabs);
        CommandHub.ClearPending();
        CommandBase.Initialize();
        ApplyDefaultSettings();
    }

    /// <summary>
    /// Fills the five default settings from fixed values.
    /// </summary>
    private static void ApplyDefaultSettings()
    {
        DefaultFontSetting = PrimitiveNames.Primitive7;
        DefaultColorSetting = Keywords._5;
        DefaultIconSetting = SyntaxTokens.SyntaxToken01;
        DefaultCursorSetting = KeywordTokens.Keyword02;
        DefaultLayoutSetting = KnownNames.ZeroName;
    }
}
