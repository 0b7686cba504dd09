using System;
using System.Collections;

internal class IndexerWriter
{
  /// <summary>
  /// Writes the return type, then the parameter types separated by a token and a space, with no
  /// separator after the last one.
  /// </summary>
  internal static void WriteSignature(SavedItem x, CodeWriter y)
  {
    y.Add(Keywords.IndexerThis);
    y.Add(SyntaxTokens.SyntaxToken18);
    IlWriter.WriteDeclarationType(y, (Token)x.Modifier, x.Flags, (int)x.Level);
    y.Add(KnownNames.NoneValue);
    y.Add(SyntaxTokens.BracketOpen);
    y.Add(KnownNames.NoneValue);
    ItemEntry[] parameters = x.Items;
    for (int i = 0; i < parameters.Length; i ++)
    {
      IlWriter.WriteDeclarationType(y, (Token)parameters[i].Tag, parameters[i].Value, (int)parameters[i].Size);
      if (i < parameters.Length - 1)
      {
        y.Add(SyntaxTokens.ListSeparator);
        y.Add(KnownNames.NoneValue);
      }
    }
    y.Add(SyntaxTokens.BracketClose);
  }

  /// <summary>
  /// Writes the parameters with their names. The names come from the resources table starting at
  /// entry.Start, and parameter i uses row Start+i.
  /// </summary>
  private static void WriteDeclaration(SavedItem x, CodeWriter text, EntryTable.EntryRecord entry)
  {
    text.LineBreak();
    if (!(x.Parent is NullNode))
    {
      Guard.WriteEntryModifiers(text, entry);
    }
    IlWriter.WriteDeclarationType(text, (Token)x.Modifier, x.Flags, (int)x.Level);
    if (!(x.Parent is NullNode) && entry.Category > 0)
    {
      OperandWriter.WriteExplicitInterface(text, entry.Category, x.Parent as DefinitionNode);
    }
    ArrayList conditions = ResourceTable.ParamsTable.entries;
    int condIndex = entry.Start;
    text.Add(Keywords.IndexerThis);
    text.Add(SyntaxTokens.BracketOpen);
    ItemEntry[] parameters = x.Items;
    int lastIndex = parameters.Length - 1;
    for (int i = 0; i < parameters.Length; i ++)
    {
      IlWriter.WriteDeclarationType(text, (Token)parameters[i].Tag, parameters[i].Value, (int)parameters[i].Size);
      FlagRecordCollection.FlagRecord record = (FlagRecordCollection.FlagRecord) conditions[condIndex + i];
      text.Add(new ControlNameSegment (record));
      if (i < lastIndex)
      {
        text.Add(SyntaxTokens.ListSeparatorTrailingSpace);
      }
    }
    text.Add(SyntaxTokens.BracketClose);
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
    if (y.MarkerList != null)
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
