internal partial class CallNode : CodeNode {
	internal DataType Target;
	internal uint Token;
	internal DataType[] Arguments;
	internal BinaryOperator Operator;
	internal CallNode() {
	}
	internal CallNode(DataType target, uint token, DataType[] arguments, BinaryOperator op) {
		this.Target = target;
		// Token is stored in the form Converter.Resolve returns, and Normalize later looks up the
		// signature index from this stored form.
		this.Token = Converter.Resolve(token);
		this.Arguments = arguments;
		this.Operator = op;
	}
	internal override ElementKind Type {
		get {
			return ElementKind.Call;
		}
	}
	/// <summary>
	/// Writes the target, then every argument but the last between the bracket tokens, then the
	/// operator and the last argument: arguments a, b, c give the target, a and b in brackets, the
	/// operator, then c. A non-null Arguments must therefore hold at least one item.
	/// </summary>
	internal override void EmitBody(CodeWriter writer) {
		writer.StartLine();
		this.Target.Emit(writer);
		writer.Write(SyntaxTokens.BracketOpen);
		if (this.Arguments != null) {
			for (int i = 0; i < this.Arguments.Length - 1; i++) {
				if (i > 0) {
					writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
				}
				this.Arguments[i].Emit(writer);
			}
		}
		writer.Write(SyntaxTokens.BracketClose);
		BinaryNode.WriteOperator(writer, this.Operator);
		if (this.Arguments != null) {
			this.Arguments[this.Arguments.Length - 1].Emit(writer);
		}
		writer.Write(SyntaxTokens.StatementEnd);
	}
	/// <summary>
	/// Field order is target, token, a presence byte, then a ushort count and each argument, then
	/// the operator as one byte; DeserializeBody reads them in the same order.
	/// </summary>
	internal override void SerializeBody(Writer writer) {
		this.Target.Serialize(writer);
		writer.Write(this.Token);
		if (this.Arguments == null) {
			writer.Write((byte)0);
		}
		else {
			writer.Write((byte)1);
			writer.Write((ushort)this.Arguments.Length);
			for (int i = 0; i < this.Arguments.Length; i++) {
				this.Arguments[i].Serialize(writer);
			}
		}
		writer.Write((byte)this.Operator);
	}
	internal override void DeserializeBody(ByteReader reader) {
		this.Target = NodeFactory.ReadExpression(reader);
		this.Token = reader.ReadUInt32();
		byte hasArguments = reader.ReadByte();
		// Any byte other than 1 leaves Arguments null.
		if (hasArguments == 1) {
			int count = reader.ReadUInt16();
			this.Arguments = new DataType[count];
			for (int i = 0; i < count; i++) {
				this.Arguments[i] = NodeFactory.ReadExpression(reader);
			}
		}
		this.Operator = (BinaryOperator)reader.ReadByte();
	}
	internal override CodeNode Normalize() {
		this.Target = this.Target.Normalize();
		int signature = DecodeState.GetSignatureIndex(this.Token);
		BlockKind kind = DecodeState.CurrentKind;
		if (this.Arguments != null) {
			for (int i = 0; i < this.Arguments.Length; i++) {
				// Each argument is rebound to the type DecodeState gives for the current block
				// kind, the call's signature and the argument's position, before it is simplified
				// and finalized; the target only gets Normalize.
				DataType argument = this.Arguments[i].Rebind(DecodeState.GetArgumentType(kind, signature, i));
				argument = DecodeState.Simplify(argument);
				this.Arguments[i] = argument.NormalizeFinal();
			}
		}
		return this;
	}
}
