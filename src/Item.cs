/// <summary>
/// Holds a position together with the tree item, group and optional code tab page it belongs to;
/// slot starts at -1, and neither constructor sets it.
/// </summary>
internal class Item
{
    internal int index;
    internal TreeItem owner;
    internal Group ownerGroup;
    internal CodeTabPage tabPage;
    internal int slot = -1;

    internal Item(int position, TreeItem item, Group group)
    {
        this.index = position;
        owner = item;
        ownerGroup = group;
    }

    internal Item(int position, TreeItem item, Group group, CodeTabPage page)
    {
        this.index = position;
        owner = item;
        ownerGroup = group;
        tabPage = page;
    }
}
