/// <summary>
/// What went wrong while a method body was read: the status, and where.
/// </summary>
internal class ErrorInfo
{
    internal LoadStatus Status;
    internal int Offset;

    internal ErrorInfo(LoadStatus status, int offset)
    {
        Status = status;
        Offset = offset;
    }
}
