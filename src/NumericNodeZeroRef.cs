/// <summary>
/// A UIntLiteral node. Its Normalize wraps it in a new UnaryNode whenever DecodeState.resolvedCount
/// is above zero and otherwise returns it unchanged.
/// </summary>
internal class NumericNodeZeroRef : UIntLiteral
{
    internal NumericNodeZeroRef()
    {
    }

    internal NumericNodeZeroRef(uint data)
    {
        this.Value = data;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.NumericZeroRef;
        }
    }

    internal override DataType Normalize()
    {
        if (DecodeState.resolvedCount > 0)
        {
            return new UnaryNode(this);
        }

        return this;
    }
}
