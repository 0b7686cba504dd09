/// <summary>
/// Empty subclass. It keeps all behaviour of _69 unchanged.
/// </summary>
internal class DefaultWalker : AssemblyDataCommand
{
}
