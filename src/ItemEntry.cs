/// <summary>
/// One parameter type of a saved signature: its kind (Tag), its row (Value) and its modifiers
/// (Size).
/// </summary>
internal struct ItemEntry
{
    internal byte Tag;
    internal int Value;
    internal byte Size;
}
