/// <summary>
/// Element types of a metadata signature (ECMA-335 II.23.1.16), as ModuleRewriter decodes them.
/// </summary>
internal enum ElementType
{
    End = 0,
    Void = 1,
    Boolean = 2,
    Char = 3,
    Int8 = 4,
    UInt8 = 5,
    Int16 = 6,
    UInt16 = 7,
    Int32 = 8,
    UInt32 = 9,
    Int64 = 10,
    UInt64 = 11,
    Single = 12,
    Double = 13,
    String = 14,
    Ptr = 15,
    ByRef = 16,
    ValueType = 17,
    Class = 18,
    Array = 20,
    TypedByRef = 22,
    IntPtr = 24,
    UIntPtr = 25,
    FnPtr = 27,
    Object = 28,
    SzArray = 29,
    CModReqd = 31,
    CModOpt = 32,
    Internal = 33,
    Modifier = 64,
    Sentinel = 65,
    Pinned = 69,
    Invalid = 255,
}

/// <summary>
/// Packing size of a class layout.
/// </summary>
internal enum SizeKind : byte
{
    Other = 0,
    Size1 = 1,
    Size2 = 2,
    Size8 = 8,
    Size16 = 16,
}

/// <summary>
/// Character set of a layout or a P/Invoke import.
/// </summary>
internal enum CharSetKind : byte
{
    Ansi = 0,
    Unicode = 1,
    Auto = 2,
}

/// <summary>
/// What an annotation attached to a type, method, field or parameter stands for.
/// </summary>
internal enum AnnotationKind : byte
{
    Marshal = 0,
    MethodSignature = 1,
    TypeSpec = 2,
    UnmanagedBlob = 3,
}

/// <summary>
/// How an import slot is bound to its tree item.
/// </summary>
internal enum BindingKind : byte
{
    None = 0,
    Method = 1,
    Field = 2,
}
