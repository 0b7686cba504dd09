/// <summary>
/// An AlwaysEnabledCommand subclass that adds nothing of its own.
/// </summary>
internal class DefaultCommand1 : AlwaysEnabledCommand {
}
