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
  /// The row of the method a token names: an EntryTable.EntryRecord for a method of this module,
  /// a ModifierTable.ModifierEntry for a referenced one; null when the token names no method.
  /// </summary>
  internal static object GetMethod(uint token)
  {
    int row = (int)(token & 0xFFFFFF);
    ArrayList rows = null;
    switch (token >> 24)
    {
      case 0x06:
        rows = ResourceTable.MethodDefsTable.entries;
        break;
      case 0x0A:
        rows = ResourceTable.MemberRefsTable.entries;
        break;
    }
    if (rows == null || row < 1 || row >= rows.Count)
    {
      return null;
    }
    return rows[row];
  }

  /// <summary>
  /// Decodes the signature of a method token: sets CurrentKind and returns the index of its first
  /// parameter row (-1 for a token that names no method).
  /// </summary>
  internal static int GetSignatureIndex(uint token)
  {
    object method = GetMethod(token);
    EntryTable.EntryRecord definition = method as EntryTable.EntryRecord;
    if (definition != null)
    {
      CurrentKind = BlockKind.MethodDef;
      parameterCount = definition.Layer;
      return definition.Start;
    }
    ModifierTable.ModifierEntry reference = method as ModifierTable.ModifierEntry;
    if (reference != null)
    {
      CurrentKind = BlockKind.MemberRef;
      parameterCount = reference.Rank;
      return reference.Size;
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
      return (ResourceTable.ParamsTable.entries[signature + index] as FlagRecordCollection.FlagRecord).Category;
    }
    if (kind == BlockKind.MemberRef)
    {
      return (ResourceTable.ParamTypesTable.entries[signature + index] as DataRecordTable.DataRecord).TypeKind;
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

  /// <summary>
  /// The type of element index of an array whose element type a token names (DecodeArrayElementType
  /// decoded it): every element has that type.
  /// </summary>
  internal static Token GetElementToken(BlockKind kind, int signature, int index)
  {
    if (signature < 0)
    {
      return Token.Unknown;
    }
    return elementType;
  }

  /// <summary>
  /// Decodes the element type of an array from the type token of its elements: a primitive type
  /// of the signature kinds, or none (-1). Sets CurrentKind as GetSignatureIndex does.
  /// </summary>
  internal static int DecodeArrayElementType(uint token)
  {
    // The known primitive types are registered by their type token (KnownTypeTable.FindByHash).
    elementType = AppGlobals.Session.FindByHash(token);
    if (elementType == Token.NoMatch)
    {
      CurrentKind = BlockKind.Invalid;
      elementType = Token.Unknown;
      return -1;
    }
    CurrentKind = BlockKind.MethodDef;
    return 0;
  }

  /// <summary>
  /// The type of the value an expression gives.
  /// </summary>
  internal static Token GetToken(DataType value)
  {
    IndexNode local = value as IndexNode;
    if (local != null)
    {
      return (ResourceTable.AttributesTable.entries[Constants.BaseIndex + local.Value] as AttributeTable.AttributeEntry).Kind;
    }
    UShortLiteral argument = value as UShortLiteral;
    if (argument != null)
    {
      EntryTable.EntryRecord method = AppGlobals.CurrentMethod;
      int index = argument.Value;
      if (!(method.IsStatic() || method.HasFlag32768()))
      {
        index--;
      }
      if (index < 0 || index >= method.Layer)
      {
        return Token.Unknown;
      }
      return (ResourceTable.ParamsTable.entries[method.Start + index] as FlagRecordCollection.FlagRecord).Category;
    }
    ScopedReference field = value as ScopedReference;
    if (field != null)
    {
      return GetFieldType(field.Scope);
    }
    UIntLiteral staticField = value as UIntLiteral;
    if (staticField != null)
    {
      return GetFieldType(staticField.Value);
    }
    CallExpression call = value as CallExpression;
    if (call != null)
    {
      return GetReturnType(call.Token);
    }
    CompositeValue staticCall = value as CompositeValue;
    if (staticCall != null)
    {
      return GetReturnType(staticCall.Tag);
    }
    PairType pair = value as PairType;
    if (pair != null)
    {
      if (pair.opCode >= PairOperator.Equal)
      {
        return Token.Bool;
      }
      return GetToken(pair.first);
    }
    WrappedType unary = value as WrappedType;
    if (unary != null)
    {
      return unary.opCode == WrapOperator.Not ? Token.Bool : GetToken(unary.inner);
    }
    CoercionNode cast = value as CoercionNode;
    if (cast != null)
    {
      return CoercionNode.GetToken(cast.TargetType);
    }
    TypedValueNode checkedCast = value as TypedValueNode;
    if (checkedCast != null)
    {
      return CoercionNode.GetToken(checkedCast.ConversionType);
    }
    ConditionalExpression choice = value as ConditionalExpression;
    if (choice != null)
    {
      return GetToken(choice.whenFalse);
    }
    if (value is ReferenceNode || value is NullConstant || value is NewObjectNode || value is ArrayInitializer || value is AddressExpression)
    {
      return Token.Object;
    }
    if (value is LogicalChainExpression || value is BoolLiteral)
    {
      return Token.Bool;
    }
    if (value is IntLiteral || value is ArrayLengthExpression)
    {
      return Token.Int;
    }
    if (value is LongLiteralNode)
    {
      return Token.Long;
    }
    if (value is DoubleLiteral)
    {
      return Token.Double;
    }
    if (value is CharConstant)
    {
      return Token.Char;
    }
    if (value is StringLiteralNode)
    {
      return Token.String;
    }
    return Token.Unknown;
  }

  internal static Token GetResultType(DataType value)
  {
    return GetToken(value);
  }

  /// <summary>
  /// The step between rebinding an expression to the type it is used as and normalizing it: a
  /// negation is pushed into what it negates (TreeNavigator.Negate), and a boolean compared with a
  /// constant becomes the boolean or its negation.
  /// </summary>
  internal static DataType Simplify(DataType value)
  {
    WrappedType unary = value as WrappedType;
    if (unary != null && unary.opCode == WrapOperator.Not)
    {
      DataType inner = Simplify(unary.inner);
      DataType negated = TreeNavigator.Negate(inner, true);
      return negated is WrappedType ? (DataType)new WrappedType(inner, WrapOperator.Not) : negated;
    }
    PairType pair = value as PairType;
    if (pair != null && (pair.opCode == PairOperator.Equal || pair.opCode == PairOperator.NotEqual) && GetToken(pair.first) == Token.Bool)
    {
      IntLiteral constant = pair.second as IntLiteral;
      BoolLiteral boolConstant = pair.second as BoolLiteral;
      if (constant != null && (constant.Value == 0 || constant.Value == 1))
      {
        boolConstant = new BoolLiteral(constant.Value == 1);
      }
      if (boolConstant != null)
      {
        // b == true and b != false are b; b == false and b != true are !b.
        bool keep = boolConstant.Value == (pair.opCode == PairOperator.Equal);
        return keep ? pair.first : TreeNavigator.Negate(pair.first, true);
      }
    }
    return value;
  }

  /// <summary>
  /// The return type of the method a token names.
  /// </summary>
  private static Token GetReturnType(uint token)
  {
    object method = GetMethod(token);
    if (method is EntryTable.EntryRecord)
    {
      return (method as EntryTable.EntryRecord).ReturnKind;
    }
    if (method is ModifierTable.ModifierEntry)
    {
      return (method as ModifierTable.ModifierEntry).ValueKind;
    }
    return Token.Unknown;
  }
  #endregion

  #region private
  private static ArrayList pendingItems = new ArrayList ();
  private static ArrayList resolvedItems = new ArrayList ();
  private static DataType current;
  // Parameter count of the signature decoded last.
  private static int parameterCount;
  // Element type of the array decoded last (DecodeArrayElementType).
  private static Token elementType;
  #endregion
}
