/// <summary>
/// One item while ScriptSorter orders them: the value kind read from its label, its type row and
/// its name.
/// </summary>
internal class ScriptEntry
{
    internal int index;
    internal Token kind;
    internal string name;
}
