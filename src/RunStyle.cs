/// <summary>
/// A run of a laid-out row: text of an item, or blank padding up to the right edge.
/// </summary>
internal enum RunStyle
{
    Normal,
    Padding
}
