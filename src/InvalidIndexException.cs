/*
 * Exception whose message places the given index number between two fixed text pieces.
 */
using System;

internal class InvalidIndexException : Exception
{
    internal InvalidIndexException(int index) : base(Strings._437() + index + Strings._688())
    {
    }
}
