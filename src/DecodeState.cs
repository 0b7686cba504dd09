using System.Collections;

/// <summary>
/// Static decode state shared by all callers.
/// </summary>
internal class DecodeState
{
  #region internal
  internal static int pendingCount;
  internal static int resolvedCount;

  /// <summary>
  /// Where the parameters of the signature decoded last are kept: MethodDef for a method of this
  /// module (resources table rows), MemberRef for a referenced method (data table rows), Invalid
  /// when the token names no method.
  /// </summary>
  internal static BlockKind CurrentKind;

  /// <summary>
  /// Decodes the signature of a method token: sets CurrentKind and returns the index of its first
  /// parameter row (-1 for a token that names no method).
  /// </summary>
  internal static int GetSignatureIndex(uint token)
  {
    int row = (int)(token & 0xFFFFFF);
    switch (token >> 24)
    {
      case 0x06:
        ArrayList methods = ResourceTable.EnumTable.entries;
        if (row > 0 && row < methods.Count)
        {
          EntryTable.EntryRecord method = methods[row] as EntryTable.EntryRecord;
          CurrentKind = BlockKind.MethodDef;
          parameterCount = method.Layer;
          return method.Start;
        }
        break;
      case 0x0A:
        ArrayList references = ResourceTable.ConstantsTable.entries;
        if (row > 0 && row < references.Count)
        {
          ModifierTable.ModifierEntry reference = references[row] as ModifierTable.ModifierEntry;
          if (reference != null)
          {
            CurrentKind = BlockKind.MemberRef;
            parameterCount = reference.Rank;
            return reference.Size;
          }
        }
        break;
    }
    CurrentKind = BlockKind.Invalid;
    parameterCount = 0;
    return -1;
  }

  /// <summary>
  /// The type of parameter index of the signature decoded last (GetSignatureIndex); Unknown past
  /// its last parameter.
  /// </summary>
  internal static Token GetArgumentType(BlockKind kind, int signature, int index)
  {
    if (signature < 0 || index >= parameterCount)
    {
      return Token.Unknown;
    }
    if (kind == BlockKind.MethodDef)
    {
      return (ResourceTable.ResourcesTable.entries[signature + index] as FlagRecordCollection.FlagRecord).Category;
    }
    if (kind == BlockKind.MemberRef)
    {
      return (ResourceTable.DataTable.entries[signature + index] as DataRecordTable.DataRecord).SourceId;
    }
    return Token.Unknown;
  }

  /// <summary>
  /// The type of the field a token names: a field of this module or a referenced one.
  /// </summary>
  internal static Token GetFieldType(uint token)
  {
    int row = (int)(token & 0xFFFFFF);
    switch (token >> 24)
    {
      case 0x04:
        ArrayList fields = ResourceTable.FieldsTable.entries;
        if (row > 0 && row < fields.Count)
        {
          return (fields[row] as Layout.FieldRow).SourceId;
        }
        break;
      case 0x0A:
        ArrayList references = ResourceTable.ImportsTable.entries;
        if (row > 0 && row < references.Count)
        {
          RefTable.RefEntry reference = references[row] as RefTable.RefEntry;
          if (reference != null)
          {
            return reference.sourceId;
          }
        }
        break;
    }
    return Token.Unknown;
  }

  internal static Token GetElementToken(BlockKind kind, int signature, int index)
  {
    throw new System.NotImplementedException();
  }

  internal static int GetParameterCount(uint token)
  {
    throw new System.NotImplementedException();
  }

  /// <summary>
  /// The type of the value an expression gives.
  /// </summary>
  internal static Token GetToken(DataType value)
  {
    throw new System.NotImplementedException();
  }

  internal static Token GetResultType(DataType value)
  {
    throw new System.NotImplementedException();
  }

  /// <summary>
  /// The step between rebinding an expression to the type it is used as and normalizing it.
  /// </summary>
  internal static DataType Simplify(DataType value)
  {
    throw new System.NotImplementedException();
  }
  #endregion

  #region private
  private static ArrayList pendingItems = new ArrayList ();
  private static ArrayList resolvedItems = new ArrayList ();
  private static DataType current;
  // Parameter count of the signature decoded last.
  private static int parameterCount;
  #endregion
}
