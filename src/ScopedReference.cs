/// <summary>
/// Expression for a member access: Inner is the object and Scope names the member. It is written as
/// Inner, a separator token and the member name. Inner is resolved against Scope when constructed,
/// and serialization writes Inner and then Scope.
/// </summary>
internal class ScopedReference : DataType {
    internal DataType Inner;
    internal uint Scope;
    internal ScopedReference() {
    }
    internal ScopedReference(DataType inner, uint scope) {
        this.Inner = MemberNameCache.ResolveTarget(inner, scope);
        Scope = scope;
    }
    internal override NodeKind Type {
        get {
            return NodeKind.FieldAccess;
        }
    }
    internal override bool IsReference {
        get {
            return true;
        }
    }
    internal override void Emit(CodeWriter writer) {
        this.Inner.Emit(writer);
        writer.Append(SyntaxTokens.SyntaxToken13);
        SessionState.EmitMemberName(writer, Scope);
    }
    internal override void SerializeBody(Writer writer) {
        this.Inner.Serialize(writer);
        writer.Write(Scope);
    }
    internal override void DeserializeBody(ByteReader reader) {
        this.Inner = NodeFactory.ReadDataType(reader);
        Scope = reader.ReadUInt32();
    }
    /// <summary>
    /// Only Inner is normalized; no rebinding to a type happens here.
    /// </summary>
    internal override DataType Normalize() {
        this.Inner = this.Inner.Normalize();
        return this;
    }
}
