partial class BinaryNode : CodeNode
{
    internal DataType Left;
    internal DataType Right;
    internal BinaryNode()
    {
    }
    internal BinaryNode(DataType left, DataType right, Separator op)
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
    internal override void EmitBody(CodeWriter writer)
    {
        writer.NewLine();
        Left.Emit(writer);
        EmitOperator(writer, Operator);
        Right.Emit(writer);
        writer.Write(SyntaxTokens.SyntaxToken19);
    }
    internal override void SerializeBody(Writer writer)
    {
        Left.Serialize(writer);
        Right.Serialize(writer);
        // The field order here must match DeserializeBody exactly: left, right, then the one
        // operator byte.
        writer.Write(Operator);
    }
    internal override void DeserializeBody(ByteReader reader)
    {
        Left = NodeFactory.ReadNode(reader);
        Right = NodeFactory.ReadNode(reader);
        Operator = reader.ReadByte();
    }
    /// <summary>
    /// Right is rebound against Left's token before either side is finalised, so the left operand's
    /// token shapes how the right operand simplifies.
    /// </summary>
    internal override CodeNode Normalize()
    {
        Right = Right.Rebind(DecodeState.GetToken(Left));
        Right = DecodeState.Simplify(Right);
        Left = Left.NormalizeFinal();
        Right = Right.NormalizeFinal();
        return this;
    }
}
