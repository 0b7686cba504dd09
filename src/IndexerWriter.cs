/*
 * Writes indexer declarations as source text. WriteSignature gives a short form with the indexer
 * type and the parameter types only. WriteEntry, WriteBody and WriteExit all go through
 * WriteMember, which takes the first accessor's record and writes the declaration with parameter
 * names. MethodCompiler.EmitAccessors then writes the accessors in mode 0, 1 or 2.
 */
using System;
using System.Collections;

internal class IndexerWriter
{
  internal static void WriteSignature(SavedItem indexer, CodeWriter writer)
  {
    writer.Add(Keywords.IndexerThis);
    writer.Add(SyntaxTokens.SyntaxToken18);
    IlWriter.WriteDeclarationType(writer, (Token)indexer.Modifier, indexer.Flags, (int)indexer.Level);
    writer.Add(KnownNames.NoneValue);
    writer.Add(SyntaxTokens.BracketOpen);
    writer.Add(KnownNames.NoneValue);
    ItemEntry[] parameters = indexer.Items;
    for (int i = 0; i < parameters.Length; i ++)
    {
      IlWriter.WriteDeclarationType(writer, (Token)parameters[i].Tag, parameters[i].Value, (int)parameters[i].Size);
      // A separator follows every parameter except the last, so three parameters get two
      // separators.
      if (i < parameters.Length - 1)
      {
        writer.Add(SyntaxTokens.ListSeparator);
        writer.Add(KnownNames.NoneValue);
      }
    }
    writer.Add(SyntaxTokens.BracketClose);
  }

  private static void WriteDeclaration(SavedItem indexer, CodeWriter text, EntryTable.EntryRecord entry)
  {
    text.LineBreak();
    // An indexer whose Parent is a NullNode gets neither modifiers nor an explicit interface
    // prefix.
    if (!(indexer.Parent is NullNode))
    {
      Guard.WriteEntryModifiers(text, entry);
    }
    IlWriter.WriteDeclarationType(text, (Token)indexer.Modifier, indexer.Flags, (int)indexer.Level);
    if (!(indexer.Parent is NullNode) && entry.Category > 0)
    {
      OperandWriter.WriteExplicitInterface(text, entry.Category, indexer.Parent as DefinitionNode);
    }
    ArrayList conditions = ResourceTable.ParamsTable.entries;
    int condIndex = entry.Start;
    text.Add(Keywords.IndexerThis);
    text.Add(SyntaxTokens.BracketOpen);
    ItemEntry[] parameters = indexer.Items;
    int lastIndex = parameters.Length - 1;
    for (int i = 0; i < parameters.Length; i ++)
    {
      IlWriter.WriteDeclarationType(text, (Token)parameters[i].Tag, parameters[i].Value, (int)parameters[i].Size);
      // Parameter names come from the ParamsTable rows starting at the accessor's Start, one row
      // per indexer parameter, in the same order.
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
  internal static void WriteEntry(SavedItem indexer, CodeWriter writer)
  {
    // Attributes are written only when Code is positive.
    if (indexer.Code > 0)
      ArgumentEmitter.Emit(writer, indexer, 0);
    WriteMember(indexer, writer, 0);
  }

  internal static void WriteBody(SavedItem indexer, CodeWriter writer)
  {
    WriteMember(indexer, writer, 1);
  }

  /// <summary>
  /// Member view: the item is registered with the command hub before any text is written.
  /// </summary>
  internal static void WriteExit(SavedItem indexer, CodeWriter writer)
  {
    if (writer.MarkerList != null)
      CommandHub.AddItem(indexer, writer);
    WriteMember(indexer, writer, 2);
  }

  /// <summary>
  /// The modifiers and parameter names come from the first accessor's record.
  /// </summary>
  private static void WriteMember(SavedItem indexer, CodeWriter writer, int how)
  {
    EntryTable.EntryRecord entry = MethodCompiler.FirstAccessor(indexer);
    // An indexer with no accessor record writes nothing, not even the line break.
    if (entry == null)
      return;
    WriteDeclaration(indexer, writer, entry);
    MethodCompiler.EmitAccessors(indexer, writer, how);
  }
  #region Private fields
  private static ResourceName spacer = new ResourceName (Strings._5());
  #endregion
}
