/// <summary>
/// How OperandWriter reads a type's list of base types: for an interface every entry is an
/// interface; for a class the first entry is its base class.
/// </summary>
internal enum OperandMode : byte
{
    Parameters = 0,
    BaseFirst = 1
}
