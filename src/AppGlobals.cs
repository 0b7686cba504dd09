internal class AppGlobals {
    internal static ProjectModule Project;
    internal static StringTable NamePool;
    internal static KnownTypeTable Session;
    internal static FlagHolder ChangeTracker;
    internal static TreeItem SelectedItem;
    internal static EntryTable.EntryRecord CurrentMethod;
    internal static TableBuilder.MethodEntry CurrentType;
    internal static TextBuilderList CurrentLine;
    /// <summary>
    /// Caches the project's tables in statics. Commands that read NamePool, Session or
    /// ChangeTracker depend on this having run.
    /// </summary>
    internal static void SetProject(ProjectModule project) {
        Project = project;
        // Before the first module is loaded there is no project, and a code view that paints
        // sets that back.
        if (project == null) {
            return;
        }
        NamePool = project.stringTable;
        Session = project.options;
        ChangeTracker = project.changeTracker;
        ResourceTable.LoadTables(project.records);
        CommandHub.Begin(project);
    }
    internal static void SetActiveView(TreeItem item) {
        SelectedItem = item;
        // Switching views reloads the item's project, updates the status bar, then re-evaluates
        // every command.
        SetProject(item.Scope);
        StatusBarUpdater.UpdateStatus(item);
        CommandBase.ExecuteAll();
    }
    internal static void SetActiveEntry(EntryTable.EntryRecord entry) {
        CurrentMethod = entry;
        // CurrentType is the method entry that owns the selected entry.
        CurrentType = MemberNameCache.FindOwner(entry);
    }
    /// <summary>
    /// Selects the item's node in the tree; the tree's selection handler then makes it the active
    /// view.
    /// </summary>
    internal static void Select(TreeItem item) {
        if (item.GuiNode != null) {
            ModuleTree.treeView.SelectedNode = item.GuiNode;
        }
    }
    public AppGlobals() {
    }
}
