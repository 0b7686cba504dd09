/// <summary>
/// Base of the commands that list or walk the loaded assembly's data; enabled while a module is
/// loaded, as ProtectedCommand.
/// </summary>
internal class AssemblyDataCommand : ProtectedCommand
{
}
