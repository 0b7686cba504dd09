/// <summary>
/// Base of the commands that write the loaded project out (export); enabled while a module is
/// loaded, as ProtectedCommand.
/// </summary>
internal class ProjectCommand : ProtectedCommand
{
}
