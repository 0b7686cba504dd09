using System;

/// <summary>
/// Statement made of two expressions: emits Head, a separator token, Tail, then a closing token.
/// </summary>
internal class ExpressionPair : CodeNode
{
    internal DataType Head;
    internal DataType Tail;

    internal ExpressionPair() { }

    internal ExpressionPair(DataType head, DataType tail) { Head = head; Tail = tail; }

    internal override ElementKind Type { get { return ElementKind.ExpressionPair; } }

    internal override void EmitBody(CodeWriter _writer)
    {
        _writer.LineBreak();
        Head.Emit(_writer);

        _writer.Add(SyntaxTokens.AssignOperatorPadded);

        Tail.Emit(_writer);

        _writer.Add(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer _writer)
    {
        // DeserializeBody reads Head before Tail, so this order must stay the same.
        Head.Serialize(_writer);

        Tail.Serialize(_writer);
    }

    internal override void DeserializeBody(ByteReader _reader)
    {
        Head = NodeFactory.ReadExpressionNode(_reader);

        Tail = NodeFactory.ReadExpressionNode(_reader);
    }

    /// <summary>
    /// As an assignment (BinaryNode): the value is rebound to the type of its target.
    /// </summary>
    internal override CodeNode Normalize()
    {
        Tail = Tail.Rebind(DecodeState.GetToken(Head));
        Tail = DecodeState.Simplify(Tail);
        Head = Head.NormalizeFinal();
        Tail = Tail.NormalizeFinal();
        return this;
    }

    internal SeparatedPair Assign()
    {
        return new SeparatedPair(Head, Tail);
    }
}
