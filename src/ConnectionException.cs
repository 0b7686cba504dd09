/*
 * Exception whose message is always the one fixed text that Strings._770 returns.
 */
using System;

internal class ConnectionException : Exception
{
    internal ConnectionException() : base(Strings._770())
    {
    }
}
