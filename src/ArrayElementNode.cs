/*
 * Emit, SerializeBody, DeserializeBody and Normalize each handle the element type first and then
 * ArrayOperand before Value. The serialized order must match the read order so that a written node
 * reads back.
 */
using System;

/// <summary>
/// Two-dimensional array creation (new T[a, b]): keyword, the element type from ElementTypeKind and
/// ElementTypeRow, then the two lengths between opening and closing tokens.
/// </summary>
internal class ArrayElementNode : DataType
{
    internal Token ElementTypeKind;
    internal int ElementTypeRow;
    internal DataType ArrayOperand;
    internal DataType Value;

    internal ArrayElementNode() { }

    internal ArrayElementNode(Token token, int elementTypeRow, DataType operand, DataType value) { ElementTypeKind = token; ElementTypeRow = elementTypeRow; ArrayOperand = operand; Value = value; }

    internal override NodeKind Type { get { return NodeKind.ArrayElement; } }

    internal override void Emit(CodeWriter writer)
    {
        writer.Add(Keywords.NewOperator);

        Flags.WriteElementType(writer, this.ElementTypeKind, ElementTypeRow);

        writer.Add(SyntaxTokens.BracketOpen);

        ArrayOperand.Emit(writer);

        writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
        Value.Emit(writer);

        writer.Add(SyntaxTokens.BracketClose);

        // Whatever Flags.Emitter holds is appended after the closing bracket, so it follows both
        // lengths.
        writer.AddRange(Flags.Emitter);
    }

    internal override void SerializeBody(Writer writer)
    {
        // The kind is stored as a single byte, so a Token value must lie in 0..255 to read back
        // unchanged.
        writer.Write((byte)this.ElementTypeKind);

        writer.Write(ElementTypeRow);

        ArrayOperand.Serialize(writer);
        Value.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.ElementTypeKind = (Token)reader.ReadByte();

        ElementTypeRow = reader.ReadInt32();

        ArrayOperand = NodeFactory.ReadExpressionNode(reader);
        Value = NodeFactory.ReadExpressionNode(reader);
    }

    internal override DataType Normalize()
    {
        // DecodeState.Simplify runs first, so Normalize works on the rewritten operands.
        ArrayOperand = DecodeState.Simplify(ArrayOperand);
        Value = DecodeState.Simplify(Value);

        // Each operand is normalized after it is simplified, and the returned node is kept because
        // either step may hand back a different node.
        ArrayOperand = ArrayOperand.Normalize();
        Value = Value.Normalize();

        return this;
    }
}
