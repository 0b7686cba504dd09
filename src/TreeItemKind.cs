/// <summary>
/// Kind of a browser tree item. SaveChildren writes it as a byte before each item, and
/// TreeItem.CreateItem makes the matching item from it.
/// </summary>
internal enum TreeItemKind : byte
{
    Module = 0,
    Link = 1,
    Definition = 2,
    StaticDefinition = 3,
    Field = 4,
    StaticField = 5,
    Method = 6,
    StaticMethod = 7,
    ea = 8,
    eb = 9,
    ec = 10,
    ed = 11,
    ee = 12,
    // The class items (FieldItem, FlaggedFieldItem), which shared Field/StaticField with the
    // delegate items and so could not be told apart when a project was read back.
    ef = 23,
    eg = 24,
    Entry = 13,
    Object = 14,
    PooledName = 15,
    Symbol = 16,
    Array = 17,
    Pointer = 18,
    // 19 is the saved item (SavedItem), which names no member.
    Ref = 20,
    Copied = 21,
    eh = 22,
}

/// <summary>
/// Category of a tree item.
/// </summary>
internal enum ItemCategory : byte
{
    None = 0,
    Module = 1,
    Other = 2,
}
