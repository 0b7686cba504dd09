/*
 * Exception type with no added members; it carries only the default message.
 */
using System;

internal class LoadException2 : Exception
{
    public LoadException2()
    {
    }
}
