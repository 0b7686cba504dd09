/// <summary>
/// Scope record. Bits2 starts with capacity 2.
/// </summary>
internal class ScopeInfo
{
    internal int StartIndex;
    internal int Index2;
    internal bool isRoot;
    internal bool isLeaf;
    internal ScopeInfo Parent;
    internal CodeNode Owner;
    internal IntList CaseValues = new IntList(2);

    internal ScopeInfo()
    {
    }

    /// <summary>
    /// idx is stored as Depth and type is added as the first entry of Bits2.
    /// </summary>
    internal ScopeInfo(int startIndex, int caseValue)
    {
        this.StartIndex = startIndex;
        CaseValues.Add(caseValue);
    }
}
