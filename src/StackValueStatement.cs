/// <summary>
/// Statement that leaves a value for the statement after it (a branch arm that only produces a
/// value). GetValue hands the value over; LeavePlaceholder gives the statement that stays in its place.
/// </summary>
internal class StackValueStatement : CodeNode
{
	internal DataType Value;

	internal StackValueStatement()
	{
	}

	internal StackValueStatement(DataType value)
	{
		Value = value;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.StackValue; }
	}

	internal DataType GetValue()
	{
		return Value;
	}

	/// <summary>
	/// Once the value is taken, a placeholder keeps this statement's dependants and place.
	/// </summary>
	internal CodeNode LeavePlaceholder()
	{
		return Migrate();
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.StartLine();
		Value.Emit(writer);
		writer.Write(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer)
	{
		Value.Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Value = NodeFactory.ReadExpressionNode(reader);
	}

	internal override CodeNode Normalize()
	{
		Value = Value.NormalizeFinal();
		return this;
	}
}
