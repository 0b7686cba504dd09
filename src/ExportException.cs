using System;

internal class ExportException : Exception
{
    /// <summary>
    /// The message is x placed between two fixed text pieces.
    /// </summary>
    internal ExportException(string x) : base(string.Concat(Strings._166(), x, Strings._281()))
    {
    }
}
