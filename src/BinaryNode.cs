partial class BinaryNode : CodeNode
{
    /// <summary>
    /// Left is written before the operator and Right after it. Normalize also takes from Left the
    /// token it rebinds Right with.
    /// </summary>
    internal DataType Left;
    internal DataType Right;
    internal BinaryOperator Operator;
    /// <summary>
    /// Left, Right and Operator keep their defaults until DeserializeBody or direct assignment
    /// fills them.
    /// </summary>
    internal BinaryNode()
    {
    }
    internal BinaryNode(DataType left, DataType right, BinaryOperator op)
    {
        Left = left;
        Right = right;
        Operator = op;
    }
    internal override ElementKind Type
    {
        get
        {
            return (ElementKind)2;
        }
    }
    /// <summary>
    /// Writes one statement on a fresh line: Left, the padded operator text chosen by
    /// WriteOperator, Right, then the statement end. An Operator with no case in WriteOperator
    /// leaves nothing between the two sides.
    /// </summary>
    internal override void EmitBody(CodeWriter writer)
    {
        writer.NewLine();
        Left.Emit(writer);
        WriteOperator(writer, Operator);
        Right.Emit(writer);
        writer.Write(SyntaxTokens.StatementEnd);
    }
    /// <summary>
    /// Writes Left, Right, then Operator as a single byte. DeserializeBody reads back in exactly
    /// this order, so the two must change together.
    /// </summary>
    internal override void SerializeBody(Writer writer)
    {
        Left.Serialize(writer);
        Right.Serialize(writer);
        writer.Write((byte)Operator);
    }
    internal override void DeserializeBody(ByteReader reader)
    {
        Left = NodeFactory.ReadNode(reader);
        Right = NodeFactory.ReadNode(reader);
        Operator = (BinaryOperator)reader.ReadByte();
    }
    internal override CodeNode Normalize()
    {
        // Right is rebound with the token taken from Left before Left is normalized, so the token
        // comes from Left as it stood before this call.
        Right = Right.Rebind(DecodeState.GetToken(Left));
        Right = DecodeState.Simplify(Right);
        Left = Left.NormalizeFinal();
        Right = Right.NormalizeFinal();
        // The node is changed in place and returns itself.
        return this;
    }
    /// <summary>
    /// Writes an assignment operator with a space on each side.
    /// </summary>
    internal static void WriteOperator(CodeWriter writer, BinaryOperator op)
    {
        switch (op)
        {
            case BinaryOperator.Assign: writer.Write(SyntaxTokens.AssignOperatorPadded); break;
            case BinaryOperator.AddAssign: writer.Write(SyntaxTokens.AddAssignOperatorPadded); break;
            case BinaryOperator.SubtractAssign: writer.Write(SyntaxTokens.SubtractAssignOperatorPadded); break;
            case BinaryOperator.MultiplyAssign: writer.Write(SyntaxTokens.MultiplyAssignOperatorPadded); break;
            case BinaryOperator.DivideAssign: writer.Write(SyntaxTokens.DivideAssignOperatorPadded); break;
            case BinaryOperator.RemainderAssign: writer.Write(SyntaxTokens.RemainderAssignOperatorPadded); break;
            case BinaryOperator.AndAssign: writer.Write(SyntaxTokens.AndAssignOperatorPadded); break;
            case BinaryOperator.OrAssign: writer.Write(SyntaxTokens.OrAssignOperatorPadded); break;
            case BinaryOperator.XorAssign: writer.Write(SyntaxTokens.XorAssignOperatorPadded); break;
            case BinaryOperator.ShiftLeftAssign: writer.Write(SyntaxTokens.ShiftLeftAssignOperatorPadded); break;
            case BinaryOperator.ShiftRightAssign: writer.Write(SyntaxTokens.ShiftRightAssignOperatorPadded); break;
        }
    }
}
