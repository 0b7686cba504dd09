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
    y._1(Keywords.IndexerThis);
    y._1(SyntaxTokens.SyntaxToken18);
    IlWriter._1(y, (Token)x.Modifier, x.Flags, (int)x.Level);
    y._1(KnownNames.NoneValue);
    y._1(SyntaxTokens.BracketOpen);
    y._1(KnownNames.NoneValue);
    ItemEntry[] srcp = x.Items;
    for (int dest = 0; dest < srcp.Length; dest ++)
    {
      IlWriter._1(y, (Token)srcp[dest].Tag, srcp[dest].Value, (int)srcp[dest].Size);
      if (dest < srcp.Length - 1)
      {
        y._1(SyntaxTokens.ListSeparator);
        y._1(KnownNames.NoneValue);
      }
    }
    y._1(SyntaxTokens.BracketClose);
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
      Guard.WriteEntryModifiers(text, entry);
    }
    IlWriter._1(text, (Token)x.Modifier, x.Flags, (int)x.Level);
    if (!(x.Parent is NullNode) && entry.Category > 0)
    {
      OperandWriter._1(text, entry.Category, x.Parent as DefinitionNode);
    }
    ArrayList conditions = ResourceTable.ParamsTable.entries;
    int condIndex = entry.Start;
    text._1(Keywords.IndexerThis);
    text._1(SyntaxTokens.BracketOpen);
    ItemEntry[] srcp = x.Items;
    int lastSrc = srcp.Length - 1;
    for (int dest = 0; dest < srcp.Length; dest ++)
    {
      IlWriter._1(text, (Token)srcp[dest].Tag, srcp[dest].Value, (int)srcp[dest].Size);
      FlagRecordCollection.FlagRecord record = (FlagRecordCollection.FlagRecord) conditions[condIndex + dest];
      text._1(new ControlNameSegment (record));
      if (dest < lastSrc)
      {
        text._1(SyntaxTokens.ListSeparatorTrailingSpace);
      }
    }
    text._1(SyntaxTokens.BracketClose);
  }
  /// <summary>
  /// Class view: the attributes, the declaration, then the accessors.
  /// </summary>
  internal static void WriteEntry(SavedItem x, CodeWriter y)
  {
    if (x.Code > 0)
      ArgumentEmitter.Emit(y, x, 0);
    WriteMember(x, y, 0);
  }

  internal static void WriteBody(SavedItem x, CodeWriter y)
  {
    WriteMember(x, y, 1);
  }

  /// <summary>
  /// Member view: the item is registered with the command hub before any text is written.
  /// </summary>
  internal static void WriteExit(SavedItem x, CodeWriter y)
  {
    if (y.sl != null)
      CommandHub.AddItem(x, y);
    WriteMember(x, y, 2);
  }

  /// <summary>
  /// The modifiers and parameter names come from the first accessor's record.
  /// </summary>
  private static void WriteMember(SavedItem x, CodeWriter y, int how)
  {
    EntryTable.EntryRecord entry = MethodCompiler.FirstAccessor(x);
    if (entry == null)
      return;
    WriteDeclaration(x, y, entry);
    MethodCompiler.EmitAccessors(x, y, how);
  }
  #region Private fields
  private static ResourceName spacer = new ResourceName (Strings._5());
  #endregion
}
