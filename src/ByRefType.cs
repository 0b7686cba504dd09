/// <summary>
/// Type node that wraps one inner DataType. It prints the inner type followed by the reference
/// marker and serializes only the inner node. Normalize works in place: it replaces Inner with its
/// normalized form and returns this same node.
/// </summary>
internal class ByRefType : DataType
{
    internal DataType Inner;
    /// <summary>
    /// Leaves Inner null, so DeserializeBody must set it before Emit, SerializeBody or Normalize is
    /// called.
    /// </summary>
    internal ByRefType()
    {
    }

    internal ByRefType(DataType inner)
    {
        this.Inner = inner;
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

    internal override void Emit(CodeWriter writer)
    {
        this.Inner.Emit(writer);
        writer.Add(SyntaxTokens.ReferenceMarker);
    }

    internal override void SerializeBody(Writer writer)
    {
        this.Inner.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.Inner = NodeFactory.ReadExpressionNode(reader);
    }

    internal override DataType Normalize()
    {
        this.Inner = this.Inner.Normalize();
        return this;
    }
}
