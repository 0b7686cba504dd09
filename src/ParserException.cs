using System;

internal class ParserException : Exception
{
    /// <summary>
    /// Default message; the other constructor passes message through unchanged.
    /// </summary>
    internal ParserException()
    {
    }

    internal ParserException(string message) : base(message)
    {
    }
}
