using System;

internal class HeaderException : Exception
{
    /// <summary>
    /// The message is fileName followed by one fixed text suffix.
    /// </summary>
    internal HeaderException(string fileName) : base(fileName + Strings._626())
    {
    }
}
