internal class FontEmitter
{
  /// <summary>
  /// Tree text of a field: its name, then its type. Fields of an enum (FieldNode) show only their
  /// name.
  /// </summary>
  internal static void EmitTreeText(TreeItem item, CodeWriter writer, Layout.FieldRow entry)
  {
    writer.Append(new ResourceName(AppGlobals.NamePool.GetAt(entry.NameIndex)));
    if (item.Parent is FieldNode)
      return;
    writer.Append(SyntaxTokens.SyntaxToken18);
    IlWriter.WriteFontArguments(writer, entry.SourceId, entry.Position, (int) entry.Modifiers);
  }

  /// <summary>
  /// Declaration of a field in a class view. An enum's fields are its members, one per line with
  /// a comma after each; its special value field is not written.
  /// </summary>
  internal static void EmitDeclaration(TreeItem item, CodeWriter writer, Layout.FieldRow entry)
  {
    if (item.Parent is FieldNode)
    {
      if (entry.IsSpecial())
        return;
      writer.NewLine();
      writer.Append(new FieldNameSegment(item));
      writer.Append(SyntaxTokens.ListSeparator);
      return;
    }
    if (entry.AttributeCount > 0)
      ArgumentEmitter.Emit(writer, entry, 0);
    writer.NewLine();
    FontEmitter.WriteModifiers(writer, entry);
    IlWriter.WriteDeclarationType(writer, entry.SourceId, entry.Position, (int) entry.Modifiers);
    writer.Append(new FieldNameSegment(item));
    writer.Append(SyntaxTokens.StatementEnd);
  }

  /// <summary>
  /// Access from the low three bits of the field attributes (1 private, 2 and 3 internal, 4
  /// protected, 5 protected internal, 6 public), then static, readonly or const.
  /// </summary>
  private static void WriteModifiers(CodeWriter writer, Layout.FieldRow entry)
  {
    switch (entry.Flags & 7)
    {
      case 1:
        writer.Append(Keywords.Private);
        break;
      case 2:
      case 3:
        writer.Append(Keywords.Internal);
        break;
      case 4:
        writer.Append(Keywords.Protected);
        break;
      case 5:
        writer.Append(Keywords.Protected);
        writer.Append(Keywords.Internal);
        break;
      case 6:
        writer.Append(Keywords.Public);
        break;
    }
    if (entry.IsLiteral())
    {
      writer.Append(Keywords.Const);
      return;
    }
    if (entry.IsStaticField())
      writer.Append(Keywords.Static);
    if ((entry.Flags & 32) != 0)
      writer.Append(Keywords.ReadOnly);
  }
}
