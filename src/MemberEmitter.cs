/// <summary>
/// Writes a member declaration: attributes when SmallTag is positive, then modifiers chosen by
/// whether the node is a StaticFieldNode, a keyword, the name and modifiers.
/// </summary>
internal class MemberEmitter
{
  internal static void EmitMember(DefinitionNode node, CodeWriter writer, TableBuilder.MethodEntry type)
  {
    if (type.SmallTag > 0)
      ArgumentEmitter.Emit(writer, type, 0);
    writer.NewLine();
    if (node is StaticFieldNode)
      Guard.WriteMemberModifiers(writer, type);
    else
      Guard.WriteFieldModifiers(writer, type);
    writer.Append(Keywords.Keyword35);
    writer.Append(new ClassNameSegment(node));
    ModifierEmitter.Emit(writer, node.Modifiers);
  }
}
