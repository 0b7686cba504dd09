/// <summary>
/// A configurable command whose Execute does nothing, whatever the parameter.
/// </summary>
internal class EmptyCommand : ConfigurableCommand {
    internal override void Execute(object parameter) {
    }
}
