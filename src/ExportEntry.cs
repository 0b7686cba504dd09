/// <summary>
/// One decoded operand type, cached while a signature is read: its kind, its row and its
/// modifiers.
/// </summary>
internal struct ExportEntry
{
    internal Token Kind;
    internal int Index;
    internal byte Modifiers;
}
