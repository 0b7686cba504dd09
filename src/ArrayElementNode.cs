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

    internal override void Emit(CodeWriter _writer)
    {
        _writer.Add(Keywords.NewOperator);

        Flags.WriteElementType(_writer, this.ElementTypeKind, ElementTypeRow);

        _writer.Add(SyntaxTokens.BracketOpen);

        ArrayOperand.Emit(_writer);

        _writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
        Value.Emit(_writer);

        _writer.Add(SyntaxTokens.BracketClose);

        _writer.AddRange(Flags.Emitter);
    }

    internal override void SerializeBody(Writer _writer)
    {
        // The token is stored as one byte, so its value must fit in 0 to 255 to round-trip.
        _writer.Write((byte)this.ElementTypeKind);

        _writer.Write(ElementTypeRow);

        ArrayOperand.Serialize(_writer);
        Value.Serialize(_writer);
    }

    internal override void DeserializeBody(ByteReader _reader)
    {
        this.ElementTypeKind = (Token)_reader.ReadByte();

        ElementTypeRow = _reader.ReadInt32();

        ArrayOperand = NodeFactory.ReadExpressionNode(_reader);
        Value = NodeFactory.ReadExpressionNode(_reader);
    }

    internal override DataType Normalize()
    {
        // DecodeState.Simplify runs first, so Normalize works on the rewritten operands.
        ArrayOperand = DecodeState.Simplify(ArrayOperand);
        Value = DecodeState.Simplify(Value);

        ArrayOperand = ArrayOperand.Normalize();
        Value = Value.Normalize();

        return this;
    }
}
