/// <summary>
/// Character classes for word-wise caret moves.
/// </summary>
internal enum CharKind
{
    Other,
    Word
}
