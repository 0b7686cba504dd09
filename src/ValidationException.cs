using System;

internal class ValidationException : Exception
{
    /// <summary>
    /// The message is x placed between two fixed text pieces.
    /// </summary>
    internal ValidationException(string x) : base(string.Concat(Strings._166(), x, Strings._308()))
    {
    }
}
