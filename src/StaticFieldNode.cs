/// <summary>
/// FieldNode of kind ee whose IsStatic reports true.
/// </summary>
class StaticFieldNode : FieldNode
{
    internal override TreeItemKind Kind { get  { return TreeItemKind.ee; } }
    internal override bool IsStatic { get  { return true; } }
}
