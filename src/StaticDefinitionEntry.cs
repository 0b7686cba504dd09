/// <summary>
/// A definition entry that differs from its base only by reporting the static-definition kind and
/// returning true for IsStatic.
/// </summary>
internal class StaticDefinitionEntry : DefinitionEntry
{
    internal override TreeItemKind Kind
    {
        get
        {
            return TreeItemKind.StaticDefinition;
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
