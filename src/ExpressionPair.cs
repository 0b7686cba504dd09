/*
 * Holds an assignment as two expressions and writes it as one line: Head, the padded assign
 * operator, Tail, then the statement end. Both sides are saved and read in the same order, Head
 * first. Assign wraps the same two sides in a SeparatedPair.
 */
using System;

internal class ExpressionPair : CodeNode
{
    internal DataType Head;
    internal DataType Tail;

    internal ExpressionPair() { }

    internal ExpressionPair(DataType head, DataType tail) { Head = head; Tail = tail; }

    internal override ElementKind Type { get { return ElementKind.ExpressionPair; } }

    internal override void EmitBody(CodeWriter writer)
    {
        writer.LineBreak();
        Head.Emit(writer);

        writer.Add(SyntaxTokens.AssignOperatorPadded);

        Tail.Emit(writer);

        writer.Add(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer writer)
    {
        Head.Serialize(writer);

        Tail.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        Head = NodeFactory.ReadExpressionNode(reader);

        Tail = NodeFactory.ReadExpressionNode(reader);
    }

    /// <summary>
    /// As an assignment (BinaryNode): the value is rebound to the type of its target.
    /// </summary>
    internal override CodeNode Normalize()
    {
        // Tail is rebound first, to the token read from Head before Head is normalized. For
        // example, if that token is Token.Bool, an IntLiteral 1 in Tail becomes BoolLiteral true.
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
