/// <summary>
/// Table an Implementation coded index of a manifest resource points to.
/// </summary>
internal enum ImplementationKind : byte
{
    None = 0,
    File = 1,
    AssemblyRef = 2,
    ExportedType = 3,
}
