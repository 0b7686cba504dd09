partial class RecentItem
{
    /// <summary>
    /// One recent file or project path, tagged with its kind.
    /// </summary>
    internal string Path;

    internal RecentItem(string path, _49 kind)
    {
        this.Path = path;
        Kind = kind;
    }
}
