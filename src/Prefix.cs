/// <summary>
/// Prefix written before numbers shown in hex (DisplayOptions.HexValues).
/// </summary>
internal class Prefix
{
    internal static string Hex = Strings.HexPrefix();
}
