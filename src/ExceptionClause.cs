/// <summary>
/// The first clause and clause count of one method body in the clause table.
/// </summary>
internal struct ExceptionClause
{
    internal int First;
    internal int Count;
}
