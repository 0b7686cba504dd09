/// <summary>
/// Thrown for a colour profile number outside 0 to 9.
/// </summary>
internal class _89 : System.Exception
{
    internal _89()
    {
    }
}
