using System;

/// <summary>
/// Array element expression: keyword, flags from the token and Rank, then operand and value between
/// opening and closing tokens.
/// </summary>
internal class ArrayElementNode : DataType
{
    internal Token _1;
    internal int Rank;
    internal DataType ArrayOperand;
    internal DataType Value;

    internal ArrayElementNode() { }

    internal ArrayElementNode(Token token, int rank, DataType operand, DataType value) { _1 = token; Rank = rank; ArrayOperand = operand; Value = value; }

    internal override NodeKind Type { get { return NodeKind.ArrayElement; } }

    internal override void Emit(CodeWriter _writer)
    {
        _writer._1(Keywords.NewOperator);

        Flags.WriteElementType(_writer, this._1, Rank);

        _writer._1(SyntaxTokens.SyntaxToken08);

        ArrayOperand.Emit(_writer);

        _writer._1(SyntaxTokens.SyntaxToken15);
        Value.Emit(_writer);

        _writer._1(SyntaxTokens.SyntaxToken09);

        _writer._3(Flags.Emitter);
    }

    internal override void SerializeBody(Writer _writer)
    {
        // The token is stored as one byte, so its value must fit in 0 to 255 to round-trip.
        _writer.Write((byte)this._1);

        _writer.Write(Rank);

        ArrayOperand.Serialize(_writer);
        Value.Serialize(_writer);
    }

    internal override void DeserializeBody(ByteReader _reader)
    {
        this._1 = (Token)_reader.ReadByte();

        Rank = _reader.ReadInt32();

        ArrayOperand = NodeFactory._2(_reader);
        Value = NodeFactory._2(_reader);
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
