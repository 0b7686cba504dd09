/// <summary>
/// 32-bit integer literal, printed in hex or decimal according to the display option.
/// </summary>
internal class IntLiteral : DataType
{
	internal int Value;

	internal IntLiteral()
	{
	}

	internal IntLiteral(int value)
	{
		Value = value;
	}

	internal override NodeKind Type
	{
		get { return NodeKind.IntLiteral; }
	}

	internal override void Emit(CodeWriter writer)
	{
		if (DisplayOptions.HexValues)
			writer.Write(new ResourceName(Prefix.Hex + Value.ToString("X")));
		else
			writer.Write(new ResourceName(Value.ToString()));
	}

	/// <summary>
	/// IL keeps booleans and characters as integers: used as one, the literal becomes one.
	/// </summary>
	internal override DataType Rebind(Token token)
	{
		if ((token == Token.Bool || token == Token.Condition) && (Value == 0 || Value == 1))
			return new BoolLiteral(Value == 1);
		if (token == Token.Char && Value >= 0 && Value <= 65535)
			return new CharConstant(Value);
		return this;
	}

	internal override void SerializeBody(Writer writer)
	{
		writer.Write(Value);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Value = reader.ReadInt32();
	}
}
