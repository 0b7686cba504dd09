using System;

/// <summary>
/// Thrown by ArgumentReader when an argument cannot be read.
/// </summary>
internal class ArgumentReadException : Exception
{
}
