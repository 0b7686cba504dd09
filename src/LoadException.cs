using System;

internal partial class LoadException : Exception
{
    internal ErrorInfo Detail;
    internal LoadStatus Status;

    /// <summary>
    /// status is the LoadStatus value the body reader gives up with.
    /// </summary>
    internal LoadException(int status)
    {
        this.Status = (LoadStatus)status;
    }

    internal LoadException(ErrorInfo detail)
    {
        // Keeps detail in Detail; the base message stays at its default.
        this.Detail = detail;
    }
}
