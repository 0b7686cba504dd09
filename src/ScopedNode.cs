internal partial class ScopedNode : DataType
{
    internal Token _1;
    internal int Index;
    internal DataType Inner;

    internal ScopedNode()
    {
    }

    /// <summary>
    /// flags is stored in Index and ext becomes the inner type.
    /// </summary>
    internal ScopedNode(Token type, int flags, DataType ext)
    {
        this._1 = type;
        Index = flags;
        Inner = ext;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.Scoped;
        }
    }

    /// <summary>
    /// Output order is token, the token with its index, token, then the inner type.
    /// </summary>
    internal override void Emit(CodeWriter tmp)
    {
        tmp._1((IEmitItem) SyntaxTokens.SyntaxToken10);
        IlWriter._1(tmp, this._1, Index);
        tmp._1((IEmitItem) SyntaxTokens.SyntaxToken12);
        Inner.Emit(tmp);
    }

    /// <summary>
    /// Write order is the byte, Index, then Inner. DeserializeBody must read in exactly this order.
    /// </summary>
    internal override void SerializeBody(Writer tmp)
    {
        tmp.Write((byte)this._1);
        tmp.Write(Index);
        Inner.Serialize(tmp);
    }

    internal override void DeserializeBody(ByteReader cr)
    {
        this._1 = (Token)cr.ReadByte();
        Index = cr.ReadInt32();
        Inner = NodeFactory._2(cr);
    }

    internal override DataType Normalize()
    {
        // Inner is resolved through DecodeState before it is normalized.
        Inner = DecodeState.Simplify(Inner);
        Inner = Inner.Normalize();
        return this;
    }
}
