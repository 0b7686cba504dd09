partial class RecentItem
{
    internal string Path;
    internal RecentItemKind Kind;

    /// <summary>
    /// Stores the path and the list it belongs to; OnItemClick uses Kind to choose how to open it.
    /// </summary>
    internal RecentItem(string path, RecentItemKind kind)
    {
        this.Path = path;
        Kind = kind;
    }
}
