internal class MemberEmitter
{
  /// <summary>
  /// Arguments are emitted before the member only when there is at least one.
  /// </summary>
  internal static void EmitMember(DefinitionNode x, CodeWriter y, TableBuilder.MethodEntry args)
  {
    if (args.SmallTag > 0)
      ArgumentEmitter.Emit(y, args, 0);
    y.NewLine();
    // Static fields get a different guard from all other members.
    if (x is StaticFieldNode)
      Guard.WriteMemberModifiers(y, args);
    else
      Guard.WriteFieldModifiers(y, args);
    y.Append(Keywords.Keyword35);
    y.Append(new ClassNameSegment(x));
    ModifierEmitter.Emit(y, x.Modifiers);
  }
}
