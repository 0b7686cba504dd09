partial class RecentFilesMenu
{
    /// <summary>
    /// Registry names. File and project entries are stored as a prefix followed by a 1-based
    /// number, such as fileValuePrefix plus "1" for the newest file.
    /// </summary>
    static private string subKeyName = Strings._618();
    static private string countValueName = Strings._359();
    static private string firstFolderValue = Strings._56();
    static private string secondFolderValue = Strings._403();
    static private string fileValuePrefix = Strings._450();
    static private string projectValuePrefix = Strings._324();

    /// <summary>
    /// Newest entries are at index 0. The lists may hold more paths than RecentFileCount, but only
    /// the first RecentFileCount are shown and saved.
    /// </summary>
    private System.Collections.ArrayList files = new System.Collections.ArrayList();
    private System.Collections.ArrayList projects = new System.Collections.ArrayList();
    private System.Text.StringBuilder labelBuilder = new System.Text.StringBuilder(100);

    /// <summary>
    /// Both submenus start hidden, and only RebuildMenus makes them visible, once a list has
    /// entries.
    /// </summary>
    internal RecentFilesMenu()
    {
        Toolbar.RecentFilesSubMenu.Visible = false;
        Toolbar.RecentProjectsSubMenu.Visible = false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    private int GetFileCount()
    {
        // Caps the shown and saved count: with 12 files and RecentFileCount 9 it returns 9, and
        // with 4 files it returns 4.
        if (files.Count <= DisplayOptions.RecentFileCount)
        {
            return files.Count;
        }
        return DisplayOptions.RecentFileCount;
    }

    [System.Runtime.CompilerServices.SpecialName]
    private int GetProjectCount()
    {
        if (projects.Count <= DisplayOptions.RecentFileCount)
        {
            return projects.Count;
        }
        return DisplayOptions.RecentFileCount;
    }

    internal void Load(Microsoft.Win32.RegistryKey root)
    {
        Microsoft.Win32.RegistryKey key = root.CreateSubKey(subKeyName);
        // Falls back to 9 when the value is absent. Save stores the count with SetValue of an int,
        // which the registry keeps as a DWORD, so the cast reads it back.
        DisplayOptions.RecentFileCount = (int) key.GetValue(countValueName, 9);
        // An empty result means no folder is stored, and the ProductInfo value is left alone.
        string folder = (string) key.GetValue(firstFolderValue, "");
        if (folder != "")
        {
            ProductInfo.FirstFolder = folder;
        }
        folder = (string) key.GetValue(secondFolderValue, "");
        if (folder != "")
        {
            ProductInfo.SecondFolder = folder;
        }
        // Reads numbered values from 1 up to RecentFileCount and stops at the first missing or
        // empty one. Entries are appended to the existing lists.
        for (int i = 1; i <= DisplayOptions.RecentFileCount; ++i)
        {
            string path = (string)key.GetValue(fileValuePrefix + i.ToString(), "");
            if (path == "")
            {
                break;
            }
            files.Add(new RecentItem(path, RecentItemKind.File));
        }
        for (int i = 1; i <= DisplayOptions.RecentFileCount; ++i)
        {
            string path = (string)key.GetValue(projectValuePrefix + i.ToString(), "");
            if (path == "")
            {
                break;
            }
            projects.Add(new RecentItem(path, RecentItemKind.Project));
        }
        key.Close();
    }

    internal void Save(Microsoft.Win32.RegistryKey root)
    {
        Microsoft.Win32.RegistryKey key = root.CreateSubKey(subKeyName);
        key.SetValue(countValueName, DisplayOptions.RecentFileCount);
        if (ProductInfo.FirstFolder != "")
        {
            key.SetValue(firstFolderValue, ProductInfo.FirstFolder);
        }
        if (ProductInfo.SecondFolder != "")
        {
            key.SetValue(secondFolderValue, ProductInfo.SecondFolder);
        }
        // Writes at most RecentFileCount paths for each list, numbered from 1 in list order.
        for (int i = 1; i <= GetFileCount(); ++i)
        {
            RecentItem item = files[i - 1] as RecentItem;
            key.SetValue(fileValuePrefix + i.ToString(), item.Path);
        }
        for (int i = 1; i <= GetProjectCount(); ++i)
        {
            RecentItem item = projects[i - 1] as RecentItem;
            key.SetValue(projectValuePrefix + i.ToString(), item.Path);
        }
        key.Close();
    }

    /// <summary>
    /// Builds labels such as "&amp;3 path". The ampersand makes the digit an access key, so it is
    /// added only for numbers 1 to 9. The item goes in Tag for OnItemClick.
    /// </summary>
    private void AddMenuItem(MenuEntry menu, int number, RecentItem item)
    {
        labelBuilder.Length = 0;
        if (number < 10)
        {
            labelBuilder.Append('&');
        }
        labelBuilder.Append(number);
        labelBuilder.Append(' ');
        labelBuilder.Append(item.Path);
        MenuEntry entry = new MenuEntry(labelBuilder.ToString());
        entry.Click += new System.EventHandler(OnItemClick);
        entry.Tag = item;
        menu.MenuCommands.Add(entry);
    }

    /// <summary>
    /// Clears and refills both submenus from the lists each time. A submenu is shown once its list
    /// has entries and is not hidden here again.
    /// </summary>
    internal void RebuildMenus()
    {
        if (files.Count > 0)
        {
            Toolbar.RecentFilesSubMenu.Visible = true;
        }
        Toolbar.RecentFilesSubMenu.MenuCommands.Clear();
        for (int i = 0; i < GetFileCount(); ++i)
        {
            RecentItem item = files[i] as RecentItem;
            AddMenuItem(Toolbar.RecentFilesSubMenu, i + 1, item);
        }
        if (projects.Count > 0)
        {
            Toolbar.RecentProjectsSubMenu.Visible = true;
        }
        Toolbar.RecentProjectsSubMenu.MenuCommands.Clear();
        for (int i = 0; i < GetProjectCount(); ++i)
        {
            RecentItem item = projects[i] as RecentItem;
            AddMenuItem(Toolbar.RecentProjectsSubMenu, i + 1, item);
        }
    }

    /// <summary>
    /// Opens the clicked entry again: an assembly through TreeLoader, a project through
    /// ModuleOpener. A successful open moves the entry to the top.
    /// </summary>
    private void OnItemClick(object sender, System.EventArgs e)
    {
        // Tag was set by AddMenuItem. A failed open leaves the lists unchanged.
        RecentItem item = (sender as MenuEntry).Tag as RecentItem;
        if (item.Kind == RecentItemKind.File)
        {
            if (TreeLoader.Open(item.Path))
            {
                AddFile(item.Path);
            }
        }
        else if (ModuleOpener.Open(item.Path))
        {
            AddProject(item.Path);
        }
    }

    /// <summary>
    /// Removes an equal path first and then inserts at the top, so opening a listed path again
    /// moves it to index 0 instead of adding a duplicate. The comparison is the exact,
    /// case-sensitive string ==.
    /// </summary>
    internal void AddFile(string path)
    {
        RemovePath(files, path);
        files.Insert(0, new RecentItem(path, RecentItemKind.File));
        RebuildMenus();
    }

    internal void AddProject(string path)
    {
        RemovePath(projects, path);
        projects.Insert(0, new RecentItem(path, RecentItemKind.Project));
        RebuildMenus();
    }

    /// <summary>
    /// Removes only the first entry with the same path, then stops.
    /// </summary>
    private void RemovePath(System.Collections.ArrayList list, string path)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            RecentItem item = list[i] as RecentItem;
            if (item.Path == path)
            {
                list.RemoveAt(i);
                return;
            }
        }
    }
}
