/*
 * Exception type with no added members; it carries only the default message.
 */
using System;

internal class StateException : Exception
{
    public StateException()
    {
    }
}
