partial class RecentItem
{
    /// <summary>
    /// One recent file or project path, tagged with its kind.
    /// </summary>
    internal string Path;
    internal _49 Kind;

    internal RecentItem(string path, _49 kind)
    {
        this.Path = path;
        Kind = kind;
    }
}
