/// <summary>
/// Why a method body could not be read or decoded; 0 means it was. Stored as a byte in the
/// entry record.
/// </summary>
internal enum LoadStatus : byte
{
    NoBody = 1,
    ReadFailed = 2,
    DecodeFailed = 3,
    Unexpected = 4,
}
