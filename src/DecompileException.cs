using System;

/// <summary>
/// Thrown by StatementBuilder when the instructions do not form a pattern it can turn into a
/// statement.
/// </summary>
internal class DecompileException : Exception
{
}
