/// <summary>
/// Thrown for a colour profile number outside 0 to 9.
/// </summary>
internal class InvalidColorIdException : System.Exception
{
    internal InvalidColorIdException()
    {
    }
}
