/// <summary>
/// Statement that leaves a value for the statement after it (a branch arm that only produces a
/// value). _1 hands the value over; _2 gives the statement that stays in its place.
/// </summary>
internal class _196 : CodeNode
{
	internal DataType Value;

	internal _196()
	{
	}

	internal _196(DataType value)
	{
		Value = value;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.StackValue; }
	}

	internal DataType _1()
	{
		return Value;
	}

	/// <summary>
	/// Once the value is taken, a placeholder keeps this statement's dependants and place.
	/// </summary>
	internal CodeNode _2()
	{
		return Migrate();
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.StartLine();
		Value.Emit(writer);
		writer.Write(SyntaxTokens.SyntaxToken19);
	}

	internal override void SerializeBody(Writer writer)
	{
		Value.Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Value = NodeFactory._2(reader);
	}

	internal override CodeNode Normalize()
	{
		Value = Value.NormalizeFinal();
		return this;
	}
}
