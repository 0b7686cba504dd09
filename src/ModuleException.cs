using System;

internal class ModuleException : Exception
{
    /// <summary>
    /// The message is text placed between a fixed prefix and suffix.
    /// </summary>
    internal ModuleException(string text) : base(string.Concat(Strings._740(), text, Strings._90()))
    {
    }
}
