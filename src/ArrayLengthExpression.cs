/// <summary>
/// Wraps one expression and emits it followed by KnownNames.ProductName. The node reports itself as
/// a Wrapped reference, serializes only the inner expression and normalizes by replacing Inner with
/// its normalized form.
/// </summary>
internal class ArrayLengthExpression : DataType {
    internal DataType Inner;

    internal ArrayLengthExpression() {
    }

    internal ArrayLengthExpression(DataType inner) {
        this.Inner = inner;
    }

    internal override NodeKind Type
    {
        get{ return NodeKind.Wrapped;}
    }

    internal override bool IsReference
    {
        get{ return true;}
    }

    internal override void Emit(CodeWriter writer) {
        this.Inner.Emit(writer);
        writer.Add(KnownNames.ProductName);
    }

    internal override void SerializeBody(Writer writer) {
        this.Inner.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader) {
        this.Inner = NodeFactory.ReadExpressionNode(reader);
    }

    internal override DataType Normalize() {
        this.Inner = this.Inner.Normalize();
        return this;
    }
}
