/*
 * Exception whose message is always the one fixed text that Strings._554 returns.
 */
using System;

internal class DefaultException : Exception
{
    internal DefaultException() : base(Strings._554())
    {
    }
}
