/// <summary>
/// Scope record. CaseValues starts with capacity 2.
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
    /// startIndex is stored as StartIndex and caseValue is added as the first entry of CaseValues.
    /// </summary>
    internal ScopeInfo(int startIndex, int caseValue)
    {
        this.StartIndex = startIndex;
        CaseValues.Add(caseValue);
    }
}
