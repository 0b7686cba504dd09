/// <summary>
/// An expression node that writes the minus token before its single Inner operand. Serialization
/// writes and reads only Inner, and Normalize returns the node without touching Inner.
/// </summary>
class UnaryNode : DataType
{
    internal DataType Inner;
    internal UnaryNode()
    {
    }
    internal UnaryNode(DataType inner)
    {
        Inner = inner;
    }
    internal override NodeKind Type
    {
        get
        {
            return (NodeKind)0;
        }
    }
    internal override void Emit(CodeWriter writer)
    {
        writer.Write(SyntaxTokens.MinusOperator);
        Inner.Emit(writer);
    }
    internal override void SerializeBody(Writer writer)
    {
        Inner.Serialize(writer);
    }
    internal override void DeserializeBody(ByteReader reader)
    {
        Inner = NodeFactory.ReadNode(reader);
    }
    internal override DataType Normalize()
    {
        return this;
    }
}
