using System;

/// <summary>
/// Thrown by DataDecoder when the pattern table holds an opcode it does not know.
/// </summary>
internal class DecodeException : Exception
{
}
