partial class VersionMenuBuilder
{
    /// <summary>
    /// directories[i] and versionNames[i] describe the same version folder. EnsureBasePath relies
    /// on this to map a chosen name back to its folder.
    /// </summary>
    private System.Collections.ArrayList directories;
    private System.Collections.ArrayList versionNames;
    /// <summary>
    /// The same names as versionNames, sorted for the selection list. The other two lists stay in
    /// the order found.
    /// </summary>
    private System.Collections.ArrayList sortedNames;
    /// <summary>
    /// The chosen folder with a trailing backslash. It is null until a choice is made, and once set
    /// the user is not asked again.
    /// </summary>
    private string basePath;
    /// <summary>
    /// 1, 2 or 3 while the matching library is being opened, 0 otherwise.
    /// </summary>
    private int LoadingLibrary;
    internal VersionMenuBuilder()
    {
        LoadingLibrary = 0;
        directories = new System.Collections.ArrayList();
        versionNames = new System.Collections.ArrayList();
        sortedNames = new System.Collections.ArrayList();
        basePath = null;
        FindVersions();
        System.Text.StringBuilder text = new System.Text.StringBuilder(100);
        AddMenuItem(text, Toolbar.LibrariesSubMenu, 1, Strings.FirstLibraryName(), new System.EventHandler(OnFirstLibrary));
        AddMenuItem(text, Toolbar.LibrariesSubMenu, 2, Strings.SecondLibraryName(), new System.EventHandler(OnSecondLibrary));
        AddMenuItem(text, Toolbar.LibrariesSubMenu, 3, Strings.ThirdLibraryName(), new System.EventHandler(OnThirdLibrary));
        Toolbar.LibrariesSubMenu.Visible = true;
    }
    /// <summary>
    /// Reuses one StringBuilder by setting its Length to 0. For number 2 the label is an ampersand,
    /// then 2, a space, then the name and extension.
    /// </summary>
    private void AddMenuItem(System.Text.StringBuilder text, MenuEntry menu, int number, string name, System.EventHandler handler)
    {
        text.Length = 0;
        text.Append('&');
        text.Append(number);
        text.Append(' ');
        text.Append(name + Strings.LibraryExtension());
        MenuEntry item = new MenuEntry(text.ToString());
        item.Click += handler;
        menu.MenuCommands.Add(item);
    }
    private void OnFirstLibrary(object sender, System.EventArgs e)
    {
        // Each handler first resolves basePath and does nothing if no folder was chosen. It sets
        // LoadingLibrary only for the duration of TreeLoader.Open.
        EnsureBasePath();
        if (basePath == null)
            return;
        LoadingLibrary = 1;
        TreeLoader.Open(basePath + Strings.FirstLibraryName() + Strings.LibraryExtension());
        LoadingLibrary = 0;
    }
    private void OnSecondLibrary(object sender, System.EventArgs e)
    {
        EnsureBasePath();
        if (basePath == null)
            return;
        LoadingLibrary = 2;
        TreeLoader.Open(basePath + Strings.SecondLibraryName() + Strings.LibraryExtension());
        LoadingLibrary = 0;
    }
    private void OnThirdLibrary(object sender, System.EventArgs e)
    {
        EnsureBasePath();
        if (basePath == null)
            return;
        LoadingLibrary = 3;
        TreeLoader.Open(basePath + Strings.ThirdLibraryName() + Strings.LibraryExtension());
        LoadingLibrary = 0;
    }
    private void EnsureBasePath()
    {
        if (basePath == null)
        {
            // With exactly one folder found it is used without showing the list. With none, the
            // list opens empty.
            if (directories.Count == 1)
            {
                basePath = (string)directories[0] + "\\";
                return;
            }
            GlobalForms.ListWindow.Populate(sortedNames, Strings.ChooseVersionCaption());
            GlobalForms.ListWindow.ShowDialog();
            // Lets pending window messages be handled before the selected index is read.
            System.Windows.Forms.Application.DoEvents();
            int selected = GlobalForms.ListWindow.listBox.SelectedIndex;
            // Closed with nothing chosen (or nothing to choose): basePath stays unset.
            if (selected < 0)
                return;
            string name = (string)sortedNames[selected];
            // sortedNames holds the same names as versionNames, so the loop finds the chosen
            // name's position in the unsorted lists.
            int found = 0;
            for (int i = 0; i < versionNames.Count; i++)
            {
                if ((string)versionNames[i] == name)
                {
                    found = i;
                    break;
                }
            }
            basePath = (string)directories[found] + "\\";
        }
    }
    /// <summary>
    /// Expands environment variables in the root folder and lists its subfolders that match the
    /// pattern. It keeps those whose name starts with 'v' and that contain the first library file,
    /// and adds each one to all three lists.
    /// </summary>
    private void FindVersions()
    {
        string folder = Strings.FrameworkFolder();
        string root = System.Environment.ExpandEnvironmentVariables(folder);
        string[] paths = System.IO.Directory.GetDirectories(root, Strings.VersionFolderPattern());
        string[] names = new string[paths.Length];
        // Names are the paths with the root's length cut off. For example, a 10-character path
        // under an 8-character root gives a 2-character name.
        int prefixLength = root.Length;
        for (int i = 0; i < paths.Length; i++)
        {
            names[i] = paths[i].Substring(prefixLength);
        }
        for (int i = 0; i < paths.Length; i++)
        {
            if (names[i][0] == 'v' && System.IO.File.Exists(paths[i] + "\\" + Strings.FirstLibraryName() + Strings.LibraryExtension()))
            {
                directories.Add(paths[i]);
                versionNames.Add(names[i]);
                sortedNames.Add(names[i]);
            }
        }
        // Only sortedNames is sorted, which keeps directories and versionNames aligned index for
        // index.
        StringSorter.Sort(sortedNames);
    }
}
