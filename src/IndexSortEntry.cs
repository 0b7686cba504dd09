/// <summary>
/// One name while IndexSorter orders the namespace indices: the name, its index and whether it
/// sorts first.
/// </summary>
internal class IndexSortEntry
{
    internal string Name;
    internal short Index;
    internal bool SortsFirst;
}
