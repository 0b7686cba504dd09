internal partial class ScopedNode : DataType
{
    internal Token Kind;
    internal int Index;
    internal DataType Inner;

    internal ScopedNode()
    {
    }

    /// <summary>
    /// flags is stored in Index and inner becomes the inner type.
    /// </summary>
    internal ScopedNode(Token type, int flags, DataType inner)
    {
        this.Kind = type;
        Index = flags;
        Inner = inner;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.Scoped;
        }
    }

    /// <summary>
    /// Emits a parenthesized type, written by IlWriter.WriteType from Kind and Index, followed
    /// directly by the inner expression, in the form (type)inner.
    /// </summary>
    internal override void Emit(CodeWriter writer)
    {
        writer.Add(SyntaxTokens.ParenOpen);
        IlWriter.WriteType(writer, this.Kind, Index);
        writer.Add(SyntaxTokens.ParenClose);
        Inner.Emit(writer);
    }

    internal override void SerializeBody(Writer writer)
    {
        // Kind goes out as a single byte, then Index as four bytes, then the inner node.
        // DeserializeBody reads the same order and casts the byte back to Token.
        writer.Write((byte)this.Kind);
        writer.Write(Index);
        Inner.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.Kind = (Token)reader.ReadByte();
        Index = reader.ReadInt32();
        Inner = NodeFactory.ReadExpressionNode(reader);
    }

    internal override DataType Normalize()
    {
        // Inner passes through DecodeState.Simplify before its own Normalize, and both results
        // replace Inner, so the node keeps the rewritten child.
        Inner = DecodeState.Simplify(Inner);
        Inner = Inner.Normalize();
        return this;
    }
}
