/// <summary>
/// Static variant that differs only in kind and IsStatic.
/// </summary>
class StaticFieldNode : FieldNode
{
    internal override NodeKind2 Kind { get  { return NodeKind2.ee; } }
    internal override bool IsStatic { get  { return true; } }
}
