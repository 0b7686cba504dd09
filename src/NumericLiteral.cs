internal class NumericLiteral : BranchBase
{
	internal int Value;

	internal NumericLiteral(int x, Owner y, int z)
	{
		offset = x;
		owner = y;
		Value = z;
	}

	/// <summary>
	/// Hex is uppercase with Prefix.Hex in front. Negative values show as two's complement: -1
	/// gives FFFFFFFF.
	/// </summary>
	internal override void EmitJump(CodeWriter x)
	{
		if (DisplayOptions.HexValues)
			x.Add(new ResourceName(Prefix.Hex + Value.ToString("X")));
		else
			x.Add(new ResourceName(Value.ToString()));
	}
}
