using System;

internal class ParserException : Exception
{
    /// <summary>
    /// Default message; the other constructor passes x through unchanged.
    /// </summary>
    internal ParserException()
    {
    }

    internal ParserException(string message) : base(message)
    {
    }
}
