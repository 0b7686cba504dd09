using System;
using System.Collections;

internal class MethodWriter2
{
  /// <summary>
  /// Writes the return type, then the parameter types separated by a token and a space, with no
  /// separator after the last one.
  /// </summary>
  internal static void WriteSignature(SavedItem x, CodeWriter y)
  {
    y._1(Keywords._119);
    y._1(SyntaxTokens.SyntaxToken18);
    IlWriter._1(y, x.lx, x.Flags, (int)x.Level);
    y._1(KnownNames.NoneValue);
    y._1(SyntaxTokens.SyntaxToken08);
    y._1(KnownNames.NoneValue);
    _119[] srcp = x.ma;
    for (int dest = 0; dest < srcp.Length; dest ++)
    {
      IlWriter._1(y, srcp[dest]._1, srcp[dest].lv, (int)srcp[dest].lw);
      if (dest < srcp.Length - 1)
      {
        y._1(SyntaxTokens.SyntaxToken14);
        y._1(KnownNames.NoneValue);
      }
    }
    y._1(SyntaxTokens.SyntaxToken09);
  }

  /// <summary>
  /// Writes the parameters with their names. The names come from the resources table starting at
  /// entry.Start, and parameter i uses row Start+i.
  /// </summary>
  private static void WriteDeclaration(SavedItem x, CodeWriter text, EntryTable.EntryRecord entry)
  {
    text._3();
    if (!(x.Parent is NullNode))
    {
      Guard._1(text, entry);
    }
    IlWriter._1(text, x.lx, x.Flags, (int)x.Level);
    if (!(x.Parent is NullNode) && entry.Category > 0)
    {
      OperandWriter._1(text, entry.Category, x.Parent as DefinitionNode);
    }
    ArrayList conditions = ResourceTable.ResourcesTable.entries;
    int condIndex = entry.Start;
    text._1(Keywords._119);
    text._1(SyntaxTokens.SyntaxToken08);
    _119[] srcp = x.ma;
    int lastSrc = srcp.Length - 1;
    for (int dest = 0; dest < srcp.Length; dest ++)
    {
      IlWriter._1(text, srcp[dest]._1, srcp[dest].lv, (int)srcp[dest].lw);
      FlagRecordCollection.FlagRecord record = (FlagRecordCollection.FlagRecord) conditions[condIndex + dest];
      text._1(new ControlNameSegment (record));
      if (dest < lastSrc)
      {
        text._1(SyntaxTokens.SyntaxToken15);
      }
    }
    text._1(SyntaxTokens.SyntaxToken09);
  }
  #region Private fields
  private static ResourceName spacer = new ResourceName (Strings._5());
  #endregion
}
