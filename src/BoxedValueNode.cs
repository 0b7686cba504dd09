using System;

internal partial class BoxedValueNode : CodeNode
{
  internal BoxedValueNode()
  {
  }
  /// <summary>
  /// kind is stored in Operator, which is written and read as a single byte.
  /// </summary>
  internal BoxedValueNode(uint flags, DataType value, BinaryOperator kind)
  {
    Flags = flags;
    operand = value;
    Operator = kind;
  }
  internal override ElementKind Type
  {
    get {return ElementKind.CaseInformation;}
  }
  internal override void EmitBody(CodeWriter writer)
  {
    writer.LineBreak();
    SessionState.WriteStaticFieldTarget(writer, Flags);
    BinaryNode.WriteOperator(writer, Operator);
    operand.Emit(writer);
    writer.Add(SyntaxTokens.StatementEnd);
  }
  internal override void SerializeBody(Writer writer)
  {
    writer.Write(Flags);
    operand.Serialize(writer);
    writer.Write((byte)Operator);
  }
  /// <summary>
  /// Fields are read in the order SerializeBody writes them: flags, operand, then the kind byte.
  /// Both methods must change together.
  /// </summary>
  internal override void DeserializeBody(ByteReader reader)
  {
    Flags = reader.ReadUInt32();
    operand = NodeFactory.ReadExpressionNode(reader);
    Operator = (BinaryOperator)reader.ReadByte();
  }


  /// <summary>
  /// The operand is rebound with the decode state for Flags, then passed through DecodeState.Simplify,
  /// and normalized last. The node itself is returned unchanged.
  /// </summary>
  internal override CodeNode Normalize()
  {
    operand = operand.Rebind(DecodeState.GetFieldType(Flags));
    operand = DecodeState.Simplify(operand);
    operand = operand.NormalizeFinal();
    return this;
  }
  internal uint Flags;
  internal DataType operand;
  internal BinaryOperator Operator;
}
