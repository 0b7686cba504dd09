/// <summary>
/// How ArgumentEmitter places an attribute list: 0 for a declaration (its own lines), 2 for a
/// parameter (inline, before the parameter).
/// </summary>
internal enum DefinitionStyle : byte
{
    Declaration = 0,
    Parameter = 2
}
