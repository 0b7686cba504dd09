/// <summary>
/// Kind of a browser tree item. SaveChildren writes it as a byte before each item, and
/// TreeItem.CreateItem makes the matching item from it.
/// </summary>
internal enum TreeItemKind : byte
{
    Module = 0,
    Link = 1,
    Definition = 2, // struct
    StaticDefinition = 3, // nested struct
    Field = 4, // delegate
    StaticField = 5, // nested delegate
    Method = 6, // interface
    StaticMethod = 7, // nested interface
    ea = 8, // method
    eb = 9, // constructor
    ec = 10, // enum
    ed = 11, // event
    ee = 12, // nested enum
    // The class items (FieldItem, FlaggedFieldItem), which shared Field/StaticField with the
    // delegate items and so could not be told apart when a project was read back.
    ef = 23, // class
    eg = 24, // nested class
    Entry = 13,
    Object = 14,
    PooledName = 15,
    Symbol = 16,
    Array = 17,
    Pointer = 18,
    // 19 is the saved item (SavedItem), which names no member.
    Ref = 20,
    Copied = 21,
    eh = 22, // unreachable default of TreeItem.Kind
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
