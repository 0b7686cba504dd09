/// <summary>
/// Base of the commands that act on the selected module node of the tree (unload); enabled while a
/// module is loaded, as ProtectedCommand.
/// </summary>
internal class TreeCommand : ProtectedCommand
{
}
