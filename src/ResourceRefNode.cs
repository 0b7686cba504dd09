/// <summary>
/// Emits "target = inner;" on a new line, with the target written by SessionState from Id.
/// Serialization writes Id and then Inner, and deserialization reads them back in that order.
/// Normalize rebinds Inner to the field type looked up by Id, simplifies it, finalizes it and
/// returns this same node.
/// </summary>
internal class ResourceRefNode : CodeNode {
    internal uint Id;
    internal DataType Inner;

    internal ResourceRefNode() {
    }

    internal ResourceRefNode(uint id, DataType inner) {
        this.Id = id;
        Inner = inner;
    }

    internal override ElementKind Type
    {
        get{ return ElementKind.ResourceReference;}
    }

    internal override void EmitBody(CodeWriter writer) {
        writer.LineBreak();
        SessionState.WriteStaticFieldTarget(writer, this.Id);
        writer.Add(SyntaxTokens.AssignOperatorPadded);
        Inner.Emit(writer);
        writer.Add(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer writer) {
        writer.Write(this.Id);
        Inner.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader) {
        this.Id = reader.ReadUInt32();
        Inner = NodeFactory.ReadExpressionNode(reader);
    }

    internal override CodeNode Normalize() {
        Inner = Inner.Rebind(DecodeState.GetFieldType(this.Id));
        Inner = DecodeState.Simplify(Inner);
        Inner = Inner.NormalizeFinal();
        return this;
    }
}
