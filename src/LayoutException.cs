/// <summary>
/// Thrown when a column lies past every run of a laid-out row.
/// </summary>
internal class LayoutException : System.Exception
{
    internal LayoutException()
    {
    }
}
