internal class FontEmitter
{
  /// <summary>
  /// Tree text of a field: its name, then its type. Fields of an enum (FieldNode) show only their
  /// name.
  /// </summary>
  internal static void EmitTreeText(TreeItem x, CodeWriter y, Layout.FieldRow entry)
  {
    y.Append(new ResourceName(AppGlobals.NamePool.GetAt(entry.NameIndex)));
    if (x.Parent is FieldNode)
      return;
    y.Append(SyntaxTokens.SyntaxToken18);
    IlWriter.WriteFontArguments(y, entry.SourceId, entry.Position, (int) entry.Modifiers);
  }

  /// <summary>
  /// Declaration of a field in a class view. An enum's fields are its members, one per line with
  /// a comma after each; its special value field is not written.
  /// </summary>
  internal static void EmitDeclaration(TreeItem x, CodeWriter y, Layout.FieldRow entry)
  {
    if (x.Parent is FieldNode)
    {
      if (entry.IsSpecial())
        return;
      y.NewLine();
      y.Append(new FieldNameSegment(x));
      y.Append(SyntaxTokens.ListSeparator);
      return;
    }
    if (entry.AttributeCount > 0)
      ArgumentEmitter.Emit(y, entry, 0);
    y.NewLine();
    FontEmitter.WriteModifiers(y, entry);
    IlWriter.WriteDeclarationType(y, entry.SourceId, entry.Position, (int) entry.Modifiers);
    y.Append(new FieldNameSegment(x));
    y.Append(SyntaxTokens.StatementEnd);
  }

  /// <summary>
  /// Access from the low three bits of the field attributes (1 private, 2 and 3 internal, 4
  /// protected, 5 protected internal, 6 public), then static, readonly or const.
  /// </summary>
  private static void WriteModifiers(CodeWriter y, Layout.FieldRow entry)
  {
    switch (entry.Flags & 7)
    {
      case 1:
        y.Append(Keywords.Private);
        break;
      case 2:
      case 3:
        y.Append(Keywords.Internal);
        break;
      case 4:
        y.Append(Keywords.Protected);
        break;
      case 5:
        y.Append(Keywords.Protected);
        y.Append(Keywords.Internal);
        break;
      case 6:
        y.Append(Keywords.Public);
        break;
    }
    if (entry.IsLiteral())
    {
      y.Append(Keywords.Const);
      return;
    }
    if (entry.IsStaticField())
      y.Append(Keywords.Static);
    if ((entry.Flags & 32) != 0)
      y.Append(Keywords.ReadOnly);
  }
}
