/// <summary>
/// One name while IndexSorter orders the namespace indices: the name, its index and whether it
/// sorts first.
/// </summary>
internal class _52
{
    internal string _1;
    internal short hw;
    internal bool hx;
}
