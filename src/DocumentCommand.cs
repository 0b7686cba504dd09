/// <summary>
/// Base of the commands that act on the loaded project as a whole (save, summary); enabled while a
/// module is loaded, as ProtectedCommand.
/// </summary>
internal class DocumentCommand : ProtectedCommand
{
}
