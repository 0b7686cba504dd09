/// <summary>
/// What a tab page holds: code of a member, code of a class, a control, or the placeholder.
/// </summary>
internal enum Mode
{
    Code,
    ClassCode,
    Control,
    Placeholder
}
