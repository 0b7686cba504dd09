using System;

/// <summary>
/// A signature blob holds an element the reader does not know.
/// </summary>
internal class SignatureException : Exception
{
    public SignatureException()
    {
    }
}
