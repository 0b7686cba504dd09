using System.Text;

internal class PrependBuilder
{

  /// <summary>
  /// Puts text before the current text. The separator is added only when the text is not empty, so
  /// prepending "b" and then "a" gives "a", separator, "b".
  /// </summary>
  internal void Prepend(string text)
  {
    if (builder.Length > 0) 
    {
      builder.Insert(0, separator);
    }
    builder.Insert(0, text);
  } // Prepend

  internal void Clear()
  {
    builder.Length = 0;
  } // Clear

  public override string ToString()
  {
    return builder.ToString();
  }

  static PrependBuilder()
  {
    writer = new CodeWriter ();
    writer.LineBreak ();
  }

  /// <summary>
  /// Shares one static writer across calls. Each call clears it before use, so calls must not
  /// overlap.
  /// </summary>
  internal static string FormatNode(Token kind, int flags, int level) 
  {
    writer.GetLast().ClearItems ();
    IlWriter.WriteDeclarationType(writer, kind, flags, level);
    return writer.GetLast().ToString();
  }

  #region Private fields
  private StringBuilder builder = new StringBuilder (120);
  private string separator = Strings._688();
  private static CodeWriter writer;
  #endregion
}
