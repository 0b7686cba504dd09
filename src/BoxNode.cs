/// <summary>
/// A statement node with an optional expression operand. EmitBody writes the return keyword, then
/// the operand only when there is one. Serialization puts a presence byte, 1 or 0, before the
/// operand. Normalize runs the operand through Resolve, DecodeState.Simplify and NormalizeFinal in
/// that order and returns the same node.
/// </summary>
internal class BoxNode : CodeNode {
	internal DataType Operand;
	internal BoxNode() {
	}
	internal BoxNode(DataType operand) {
		this.Operand = operand;
	}
	internal override ElementKind Type {
		get {
			return ElementKind.Box;
		}
	}
	/// <summary>
	/// The return statement, with its value when the method returns one.
	/// </summary>
	internal override void EmitBody(CodeWriter writer) {
		writer.WriteOnNewLine(Keywords.Return);
		if (this.Operand != null) {
			writer.Write(KnownNames.NoneValue);
			this.Operand.Emit(writer);
		}
		writer.Write(SyntaxTokens.StatementEnd);
	}
	internal override void SerializeBody(Writer writer) {
		if (this.Operand == null) {
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		this.Operand.Serialize(writer);
	}
	internal override void DeserializeBody(ByteReader reader) {
		byte hasOperand = reader.ReadByte();
		// Any byte other than 1 leaves Operand null.
		if (hasOperand == 1) {
			this.Operand = NodeFactory.ReadExpression(reader);
		}
	}
	internal override CodeNode Normalize() {
		if (this.Operand != null) {
			this.Operand = this.Operand.Resolve();
			this.Operand = DecodeState.Simplify(this.Operand);
			this.Operand = this.Operand.NormalizeFinal();
		}
		return this;
	}
}
