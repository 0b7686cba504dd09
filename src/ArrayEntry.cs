/// <summary>
/// One implemented interface of a type: the table of the interface (1 TypeRef, 2 TypeDef, 27
/// TypeSpec) and its row.
/// </summary>
internal struct ArrayEntry
{
    internal byte Table;
    internal int Row;
}
