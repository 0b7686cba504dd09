internal partial class TernaryExpression : DataType {
	internal DataType Consequent;
	internal DataType Alternative;
	internal bool IsFinal;
	internal BinaryOperator Operator;
	internal TernaryExpression() {
	}
	/// <summary>
	/// The constructor takes the alternative first and the consequent second.
	/// </summary>
	internal TernaryExpression(DataType alternative, DataType consequent, BinaryOperator op) {
		this.Consequent = consequent;
		this.Alternative = alternative;
		this.Operator = op;
	}
	internal override NodeKind Type {
		get {
			return NodeKind.Ternary;
		}
	}
	/// <summary>
	/// Writes the consequent, the operator and the alternative; parentheses surround them unless
	/// IsFinal is set, so a nested node writes (a op b) and the outermost one writes a op b.
	/// </summary>
	internal override void Emit(CodeWriter writer) {
		if (!this.IsFinal) {
			writer.Write(SyntaxTokens.ParenOpen);
		}
		this.Consequent.Emit(writer);
		BinaryNode.WriteOperator(writer, this.Operator);
		this.Alternative.Emit(writer);
		if (!this.IsFinal) {
			writer.Write(SyntaxTokens.ParenClose);
		}
	}
	/// <summary>
	/// Order is operator byte, consequent, alternative, IsFinal; DeserializeBody reads the same
	/// order.
	/// </summary>
	internal override void SerializeBody(Writer writer) {
		writer.Write((byte)this.Operator);
		this.Consequent.Serialize(writer);
		this.Alternative.Serialize(writer);
		writer.Write(this.IsFinal);
	}
	internal override void DeserializeBody(ByteReader reader) {
		this.Operator = (BinaryOperator)reader.ReadByte();
		this.Consequent = NodeFactory.ReadExpression(reader);
		this.Alternative = NodeFactory.ReadExpression(reader);
		this.IsFinal = reader.ReadBool();
	}
	internal override DataType NormalizeFinal() {
		// Marking the node final before Normalize makes it emit without its parentheses.
		this.IsFinal = true;
		return this.Normalize();
	}
	/// <summary>
	/// Writes the connective that joins the items of a LogicalChainExpression.
	/// </summary>
	internal static void WriteSeparator(CodeWriter writer, SeparatorKind separator) {
		// Any separator other than LogicalAnd writes the logical-or operator.
		if (separator == SeparatorKind.LogicalAnd) {
			PairType.WriteOperator(writer, PairOperator.LogicalAnd);
		}
		else {
			PairType.WriteOperator(writer, PairOperator.LogicalOr);
		}
	}
}
