/// <summary>
/// Tree item of kind ec with a fixed icon and editing allowed; EmitEntry hands the node and its
/// inherited Definition record to MemberEmitter.EmitMember.
/// </summary>
class FieldNode : DefinitionNode
{
    internal override TreeItemKind Kind { get  { return TreeItemKind.ec; } }
    internal override int ImageIndex { get  { return Icons.ImageIndex6; } }
    internal override bool IsEditable { get  { return true; } }

    internal override void EmitEntry(CodeWriter writer)
    {
        MemberEmitter.EmitMember(this, writer, Definition);
    }
}
