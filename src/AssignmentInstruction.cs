/// <summary>
/// Statement node that sets the member named by Scope on Target to Value. It emits target,
/// separator, member name, padded assignment operator, value and statement end. Serialization
/// writes Target, Scope and Value, and reading takes them back in that order.
/// </summary>
internal class AssignmentInstruction : CodeNode {
    internal DataType Target;
    internal uint Scope;
    internal DataType Value;
    internal AssignmentInstruction() {
    }
    /// <summary>
    /// Target passes through MemberNameCache.ResolveTarget with the scope before it is stored.
    /// </summary>
    internal AssignmentInstruction(DataType target, uint scope, DataType value) {
        this.Target = MemberNameCache.ResolveTarget(target, scope);
        Scope = scope;
        this.Value = value;
    }
    internal override ElementKind Type {
        get {
            return ElementKind.FieldAssignment;
        }
    }
    internal override void EmitBody(CodeWriter writer) {
        writer.NewLine();
        this.Target.Emit(writer);
        writer.Append(SyntaxTokens.SyntaxToken13);
        SessionState.EmitMemberName(writer, Scope);
        writer.Append(SyntaxTokens.AssignOperatorPadded);
        this.Value.Emit(writer);
        writer.Append(SyntaxTokens.StatementEnd);
    }
    internal override void SerializeBody(Writer writer) {
        this.Target.Serialize(writer);
        writer.Write(Scope);
        this.Value.Serialize(writer);
    }
    internal override void DeserializeBody(ByteReader reader) {
        this.Target = NodeFactory.ReadDataType(reader);
        Scope = reader.ReadUInt32();
        this.Value = NodeFactory.ReadDataType(reader);
    }
    /// <summary>
    /// Value is rebound to the field type DecodeState gives for Scope and simplified before its
    /// final normalization; Target is only normalized. The node itself is returned.
    /// </summary>
    internal override CodeNode Normalize() {
        this.Value = this.Value.Rebind(DecodeState.GetFieldType(Scope));
        this.Value = DecodeState.Simplify(this.Value);
        this.Target = this.Target.Normalize();
        this.Value = this.Value.NormalizeFinal();
        return this;
    }
}
