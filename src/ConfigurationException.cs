/*
 * Exception whose message is the given text placed between two fixed text pieces.
 */
using System;

internal class ConfigurationException : Exception
{
    internal ConfigurationException(string x) : base(string.Concat(Strings._166(), x, Strings._683()))
    {
    }
}
