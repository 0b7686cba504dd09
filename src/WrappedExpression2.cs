/// <summary>
/// Emits the inner type followed by a fixed suffix name. Only Inner is serialized.
/// </summary>
internal class WrappedExpression2 : DataType {
    internal DataType Inner;

    internal WrappedExpression2() {
    }

    internal WrappedExpression2(DataType inner) {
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
        writer._1(KnownNames.ProductName);
    }

    internal override void SerializeBody(Writer writer) {
        this.Inner.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader) {
        this.Inner = NodeFactory._2(reader);
    }

    internal override DataType Normalize() {
        this.Inner = this.Inner.Normalize();
        return this;
    }
}
