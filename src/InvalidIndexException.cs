using System;

internal class InvalidIndexException : Exception
{
    /// <summary>
    /// The index appears between two fixed texts; for example, 5 sits mid-message.
    /// </summary>
    internal InvalidIndexException(int x) : base(Strings._437() + x + Strings._688())
    {
    }
}
