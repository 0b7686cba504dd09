/// <summary>
/// Shared name objects created once when the class is first used: one Separator, one
/// IdentifierText, one LiteralText and thirteen ResourceName instances. Their text comes from
/// Strings and Symbols lookups, and two of them are joined from two parts. Each field is a single
/// static, writable reference shared by every user.
/// </summary>
internal class KnownNames
{
    internal static Separator NoneValue = new Separator();
    internal static ResourceName ZeroName = new ResourceName(Strings._1());
    internal static IdentifierText TypeMarker = new IdentifierText(Strings._423());
    internal static LiteralText ToolName = new LiteralText(Strings._312());
    internal static ResourceName ModuleName = new ResourceName(Strings._339());
    internal static ResourceName NamespaceName = new ResourceName(Strings._32());
    internal static ResourceName AssemblyName = new ResourceName(Strings._761() + Strings._221());
    internal static ResourceName ProductName = new ResourceName(Strings._688() + Strings._11());
    internal static ResourceName CompanyName = new ResourceName(Symbols.KeyChar8());
    internal static ResourceName CopyrightName = new ResourceName(Symbols.KeyChar9());
    internal static ResourceName TitleName = new ResourceName(Strings._785());
    internal static ResourceName VersionName = new ResourceName(Symbols.KeyChar10());
    internal static ResourceName DescriptionName = new ResourceName(Strings._405());
    internal static ResourceName ConfigName = new ResourceName(Strings._767());
    internal static ResourceName FileName = new ResourceName(Strings._529());
    internal static ResourceName LocaleName = new ResourceName(Strings._843());
}
