using System;

internal class ExportException : Exception
{
    /// <summary>
    /// The message is detail placed between two fixed text pieces.
    /// </summary>
    internal ExportException(string detail) : base(string.Concat(Strings._166(), detail, Strings._281()))
    {
    }
}
