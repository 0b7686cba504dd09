internal class NumericLiteral : BranchBase
{
	internal int Value;

	internal NumericLiteral(int position, Owner opcode, int value)
	{
		offset = position;
		owner = opcode;
		Value = value;
	}

	/// <summary>
	/// Hex is uppercase with Prefix.Hex in front. Negative values show as two's complement: -1
	/// gives FFFFFFFF.
	/// </summary>
	internal override void EmitJump(CodeWriter writer)
	{
		if (DisplayOptions.HexValues)
			writer.Add(new ResourceName(Prefix.Hex + Value.ToString("X")));
		else
			writer.Add(new ResourceName(Value.ToString()));
	}
}
