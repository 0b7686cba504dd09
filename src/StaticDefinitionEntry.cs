/// <summary>
/// Same as a definition entry, but reported as static.
/// </summary>
internal class StaticDefinitionEntry : DefinitionEntry
{
    internal override NodeKind2 Kind
    {
        get
        {
            return NodeKind2.StaticDefinition;
        }
    }

    internal override bool IsStatic
    {
        get
        {
            return true;
        }
    }
}
