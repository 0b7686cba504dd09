internal class FontEmitter
{
  /// <summary>
  /// Field parents get only the font name; for other parents, size, style and charset arguments
  /// follow.
  /// </summary>
  internal static void EmitFont(TreeItem x, CodeWriter y, Layout.FontEntry entry)
  {
    y.Append((IEmitItem) new ResourceName(AppGlobals.StringHeap.GetString(entry.NameOffset)));
    if (x.Parent is FieldNode)
      return;
    y.Append(SyntaxTokens.SyntaxToken18);
    IlWriter.WriteFontArguments(y, entry.Size, entry.Style, (int) entry.Charset);
  }
}
