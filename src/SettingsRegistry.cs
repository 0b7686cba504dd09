/// <summary>
/// Loads and saves display options, window layout, tree width, fonts, recent files and colors under
/// a key in the current-user registry hive, driven by the form's events. The constructor hooks
/// three events. Load reads the settings, then applies the layout and visual style. Closing cancels
/// the close when CommandHub.PromptUnsaved returns true. Closed saves the settings and shuts down
/// the search component. Loading and saving open the same key path, and CreateSubKey creates the
/// key if it is missing.
/// </summary>
class SettingsRegistry
{
    /// <summary>
    /// The recent-files menu, whose entries are read, rebuilt and saved under the same key.
    /// </summary>
    private RecentFilesMenu recentFiles;
    internal SettingsRegistry(System.Windows.Forms.Form form, RecentFilesMenu recent)
    {
        form.Load += new System.EventHandler(OnLoad);
        form.Closed += new System.EventHandler(OnClosed);
        form.Closing += new System.ComponentModel.CancelEventHandler(OnClosing);
        recentFiles = recent;
    }
    private void OnLoad(object sender, System.EventArgs e)
    {
        LoadSettings();
        WindowLayout.Apply();
        DisplayOptions.ApplyVisualStyle();
    }
    private void OnClosed(object sender, System.EventArgs e)
    {
        SaveSettings();
        AppComponents.Search.Shutdown();
    }
    private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        e.Cancel = CommandHub.PromptUnsaved();
    }
    private void LoadSettings()
    {
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Strings.SettingsKeyPath()))
        {
            // A value of an unexpected type, an unparsable font size or a registry error stops
            // loading at that point. Settings read before it stay applied, and later ones keep
            // their current values.
            try
            {
                WindowLayout.Load(key);
                // Flags are stored as integers, and only 1 reads as true, so a stored 2 gives
                // false. A missing value falls back to the default from ToFlag.
                DisplayOptions.IdeMenuStyle = (int)key.GetValue(IdeMenuStyleKey, ToFlag(true)) == 1;
                DisplayOptions.FullNames((int)key.GetValue(FullNamesKey, ToFlag(false)) == 1);
                DisplayOptions.HexValues = (int)key.GetValue(HexValuesKey, ToFlag(false)) == 1;
                DisplayOptions.TypeDetail = (int)key.GetValue(TypeDetailKey, ToFlag(true)) == 1;
                DisplayOptions.SameWindow = (int)key.GetValue(SameWindowKey, ToFlag(false)) == 1;
                DisplayOptions.AutoDecompile = (int)key.GetValue(AutoDecompileKey, ToFlag(false)) == 1;
                DisplayOptions.Full = (int)key.GetValue(FullKey, ToFlag(true)) == 1;
                DisplayOptions.Short = (int)key.GetValue(ShortKey, ToFlag(true)) == 1;
                DisplayOptions.Raw = (int)key.GetValue(RawKey, ToFlag(false)) == 1;
                DisplayOptions.Outline = (int)key.GetValue(OutlineKey, ToFlag(false)) == 1;
                DisplayOptions.Assembler = (int)key.GetValue(AssemblerKey, ToFlag(false)) == 1;
                // Plain integers with defaults of 4 for the tab width, 10 for the minimum editor
                // length and 250 for the tree width.
                DisplayOptions.TabSpace = (int)key.GetValue(TabSpaceKey, 4);
                DisplayOptions.MinEditorLength = (int)key.GetValue(MinEditorLengthKey, 10);
                DisplayOptions.UnicodeChars = (int)key.GetValue(UnicodeCharsKey, ToFlag(true)) == 1;
                DisplayOptions.EmptyLines = (int)key.GetValue(EmptyLinesKey, ToFlag(true)) == 1;
                DisplayOptions.SingleStatementBrace = (int)key.GetValue(SingleStatementBraceKey, ToFlag(false)) == 1;
                AppComponents.MainForm.LeftPanel.Width = (int)key.GetValue(TreeWidthKey, 250);
                recentFiles.Load(key);
                // The menus are rebuilt only after the list has been loaded from the key.
                recentFiles.RebuildMenus();
                ColorSettings.LoadFromRegistry(key);
                DisplayOptions.TreeFontName = (string)key.GetValue(TreeFontNameKey, "Microsoft Sans Serif");
                // SetValue stores a float as its string form, so the size is read back as a string
                // and parsed with float.Parse. The default is also a string, built from 8.25 for
                // the tree font and 11 for the text font.
                DisplayOptions.TreeFontSize = float.Parse((string)key.GetValue(TreeFontSizeKey, 8.25f.ToString()));
                DisplayOptions.TextFontName = (string)key.GetValue(TextFontNameKey, "Courier New");
                DisplayOptions.TextFontSize = float.Parse((string)key.GetValue(TextFontSizeKey, 11f.ToString()));
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Turns a boolean default into the 1 or 0 that LoadSettings compares against.
    /// </summary>
    private int ToFlag(bool value)
    {
        if (!value)
        {
            return 0;
        }
        return 1;
    }
    /// <summary>
    /// Mirrors LoadSettings. Each boolean is written as the int 1 or 0, so the (int) cast on load
    /// reads it back. Any failure ends the save at that point, and values already written remain.
    /// </summary>
    private void SaveSettings()
    {
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Strings.SettingsKeyPath()))
        {
            try
            {
                WindowLayout.Save(key);
                key.SetValue(IdeMenuStyleKey, DisplayOptions.IdeMenuStyle ? 1 : 0);
                key.SetValue(FullNamesKey, DisplayOptions.FullNames() ? 1 : 0);
                key.SetValue(HexValuesKey, DisplayOptions.HexValues ? 1 : 0);
                key.SetValue(TypeDetailKey, DisplayOptions.TypeDetail ? 1 : 0);
                key.SetValue(SameWindowKey, DisplayOptions.SameWindow ? 1 : 0);
                key.SetValue(AutoDecompileKey, DisplayOptions.AutoDecompile ? 1 : 0);
                key.SetValue(FullKey, DisplayOptions.Full ? 1 : 0);
                key.SetValue(ShortKey, DisplayOptions.Short ? 1 : 0);
                key.SetValue(RawKey, DisplayOptions.Raw ? 1 : 0);
                key.SetValue(OutlineKey, DisplayOptions.Outline ? 1 : 0);
                key.SetValue(AssemblerKey, DisplayOptions.Assembler ? 1 : 0);
                key.SetValue(TabSpaceKey, DisplayOptions.TabSpace);
                key.SetValue(MinEditorLengthKey, DisplayOptions.MinEditorLength);
                key.SetValue(UnicodeCharsKey, DisplayOptions.UnicodeChars ? 1 : 0);
                key.SetValue(EmptyLinesKey, DisplayOptions.EmptyLines ? 1 : 0);
                key.SetValue(SingleStatementBraceKey, DisplayOptions.SingleStatementBrace ? 1 : 0);
                key.SetValue(TreeWidthKey, AppComponents.MainForm.LeftPanel.Width);
                key.SetValue(TreeFontNameKey, DisplayOptions.TreeFontName);
                key.SetValue(TreeFontSizeKey, DisplayOptions.TreeFontSize);
                key.SetValue(TextFontNameKey, DisplayOptions.TextFontName);
                key.SetValue(TextFontSizeKey, DisplayOptions.TextFontSize);
                recentFiles.Save(key);
                ColorSettings.SaveToRegistry(key);
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Each registry value name is read once from Strings when the type is initialized.
    /// </summary>
    private static string IdeMenuStyleKey = Strings.IdeMenuStyleSetting();
    private static string FullNamesKey = Strings.FullNamesSetting();
    private static string HexValuesKey = Strings.HexValuesSetting();
    private static string TypeDetailKey = Strings.TypeDetailSetting();
    private static string SameWindowKey = Strings.SameWindowSetting();
    private static string AutoDecompileKey = Strings.AutoDecompileSetting();
    private static string FullKey = Strings.FullSetting();
    private static string ShortKey = Strings.ShortSetting();
    private static string RawKey = Strings.RawSetting();
    private static string OutlineKey = Strings.OutlineSetting();
    private static string AssemblerKey = Strings.AssemblerSetting();
    private static string TabSpaceKey = Strings.TabSpaceSetting();
    private static string MinEditorLengthKey = Strings.MinEditorLengthSetting();
    private static string UnicodeCharsKey = Strings.UnicodeCharsSetting();
    private static string EmptyLinesKey = Strings.EmptyLinesSetting();
    private static string SingleStatementBraceKey = Strings.SingleStatementBraceSetting();
    private static string TreeWidthKey = Strings.TreeWidthSetting();
    private static string TreeFontNameKey = Strings.TreeFontNameSetting();
    private static string TreeFontSizeKey = Strings.TreeFontSizeSetting();
    private static string TextFontNameKey = Strings.TextFontNameSetting();
    private static string TextFontSizeKey = Strings.TextFontSizeSetting();
}
