/// <summary>
/// Kind of a value or type slot. Kind15..Kind27, Object, NativeInt and NativeUInt are the primitive
/// types in signature order (bool = 15 … object = 28); the same numbers are the codes KnownTypeTable.Add records.
/// Stored as a byte in the project file.
/// </summary>
internal enum Token : byte
{
    Unknown = 0,
    Other = 1,
    NoMatch = 2,
    Condition = 3,
    RawSignature = 4,
    SpecType = 5,
    DefinedTypeName = 6,
    ReferencedTypeName = 7,

    Kind15 = 15,
    Kind16 = 16,
    Kind17 = 17,
    Kind18 = 18,
    Kind19 = 19,
    Kind20 = 20,
    Kind21 = 21,
    Kind22 = 22,
    Kind23 = 23,
    Kind24 = 24,
    Kind25 = 25,
    Kind26 = 26,
    Kind27 = 27,
    Object = 28,
    NativeInt = 29,
    NativeUInt = 30,
    TypedReference = 33,
    Kind35 = 35,
    Kind36 = 36,
    Kind46 = 46,

    // The element-type names map the same signature bytes as Kind15..Kind27.
    Bool = Kind15,
    Char = Kind16,
    SByte = Kind17,
    Byte = Kind18,
    Short = Kind19,
    UShort = Kind20,
    Int = Kind21,
    UInt = Kind22,
    Long = Kind23,
    ULong = Kind24,
    Float = Kind25,
    Double = Kind26,
    String = Kind27,
    // Tag 0 / tag 1 of a TypeDefOrRef index, as Kind35 / Kind36.
    DefinedType = Kind35,
    ReferencedType = Kind36,

    // Kinds of a constant's value (Constant table type byte).
    BooleanValue = 50,
    CharValue = 51,
    SByteValue = 52,
    ByteValue = 53,
    Int16Value = 54,
    UInt16Value = 55,
    Int32Value = 56,
    UInt32Value = 57,
    Int64Value = 58,
    UInt64Value = 59,
    SingleValue = 60,
    DoubleValue = 61,
    StringValue = 62,
    NullValue = 63,
}
