/// <summary>
/// Thrown when a command that does not say when it is available is asked for its state.
/// </summary>
internal class CommandStateException : System.Exception
{
    internal CommandStateException()
    {
    }
}
