/// <summary>
/// Empty subclass. It keeps all behaviour of AssemblyDataCommand unchanged.
/// </summary>
internal class DefaultWalker : AssemblyDataCommand
{
}
