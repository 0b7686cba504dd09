using System.Collections;
using System.Windows.Forms;

internal class CommandHub {
    private static ItemFactory factory;

    internal static bool IsEmpty() {
        return ModuleTree.treeView.Nodes.Count == 0;
    }

    internal static void ClearPending() {
        Tabs.Initialize();
    }

    internal static void Enqueue(ProjectModule context) {
        Queue.Register(context);
    }

    internal static void Remove(ProjectModule context) {
        Queue.Unregister(context);
    }

    internal static void Begin(ProjectModule context) {
        factory = Queue.GetFactory(context);
    }

    /// <summary>
    /// Records the item at the writer's current line count so it can be found in the output later.
    /// This needs writer.MarkerList to be non-null.
    /// </summary>
    internal static void AddItem(TreeItem item, CodeWriter writer) {
        Group group = factory.Get(item);
        Item entry = new Item(writer.GetLineCount(), item, group);
        writer.MarkerList.Add(entry);
        group.AddHandler(entry);
    }

    internal static void AddNode(CodeWriter writer, TreeItem item, string title, Options options) {
        Group group = factory.Get(item);
        CodeTabPage page = Tabs.AddDecompiledPage(writer, item, title, Mode.Code, options);
        Item entry = new Item(0, item, group, page);
        if (writer.MarkerList != null) {
            writer.MarkerList.Add(entry);
        }
        group.AddHandler(entry);
        page.AddPending(entry);
    }

    internal static void AddNodeWithFlags(CodeWriter writer, TreeItem item, string title, Mode mode, Options options) {
        CodeTabPage page = Tabs.AddDecompiledPage(writer, item, title, mode, options);
        if (DisplayOptions.SameWindow || DisplayOptions.AutoDecompile) page.FlushPending();
        if (writer.MarkerList != null) {
            ArrayList items = writer.MarkerList;
            for (int i = 0; i < items.Count; i++) {
                Item entry = items[i] as Item;
                entry.tabPage = page;
                page.AddPending(entry);
            }
        }
    }

    internal static void AttachControl(Control control, string title) {
        Group group = factory.Get(AppGlobals.Project);
        CodeTabPage page = Tabs.AddControlPage(control, AppGlobals.Project, title, Mode.Control);
        Item entry = new Item(0, AppGlobals.Project, group, page);
        group.AddHandler(entry);
        page.AddPending(entry);
    }

    /// <summary>
    /// The cache flag for AppGlobals.SelectedItem makes DecompileClass run at most once for that
    /// item, and never while the tree is empty.
    /// </summary>
    internal static void DecompileActiveOnce() {
        if (!IsEmpty()) {
            if (!factory.Cache.WasShown(AppGlobals.SelectedItem, false)) {
                CommandBase.DecompileClass.Run();
                factory.Cache.WasShown(AppGlobals.SelectedItem, true);
            }
        }
    }

    internal static bool PromptUnsaved() {
        return Queue.PromptUnsaved();
    }

    /// <summary>
    /// Offers to save a changed module; true when the user cancels.
    /// </summary>
    internal static bool PromptSave(ProjectModule context) {
        return Queue.Confirm(context);
    }

    internal static EventQueue Queue = new EventQueue();
    internal static TabPanelManager Tabs = new TabPanelManager();
}
