using System;

internal class ValidationException : Exception
{
    /// <summary>
    /// The message is text placed between two fixed text pieces.
    /// </summary>
    internal ValidationException(string text) : base(string.Concat(Strings._166(), text, Strings._308()))
    {
    }
}
