using System;

internal partial class LoadException : Exception
{
    internal LoadException(ErrorInfo x)
    {
        // Keeps x in Detail; the base message stays at its default.
        this.Detail = x;
    }
}
