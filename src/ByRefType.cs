/// <summary>
/// By-reference wrapper of Inner, emitted as Inner followed by the by-ref token.
/// </summary>
internal class ByRefType : DataType
{
    internal DataType Inner;
    internal ByRefType()
    {
    }

    internal ByRefType(DataType x)
    {
        this.Inner = x;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.ByRef;
        }
    }

    internal override bool IsReference
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Inner must be set. The parameterless constructor leaves it null until DeserializeBody runs.
    /// </summary>
    internal override void Emit(CodeWriter x)
    {
        this.Inner.Emit(x);
        x.Add(SyntaxTokens.ReferenceMarker);
    }

    internal override void SerializeBody(Writer x)
    {
        this.Inner.Serialize(x);
    }

    internal override void DeserializeBody(ByteReader x)
    {
        this.Inner = NodeFactory.ReadExpressionNode(x);
    }

    /// <summary>
    /// Normalizes Inner in place and returns this same node.
    /// </summary>
    internal override DataType Normalize()
    {
        this.Inner = this.Inner.Normalize();
        return this;
    }
}
