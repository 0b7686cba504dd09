/// <summary>
/// An instruction whose operand is a metadata token (call, field access, ldstr, newobj...).
/// </summary>
internal class OpcodeInstruction : BranchBase
{
	internal uint Value;

	internal OpcodeInstruction(int position, Owner owner, uint value)
	{
		offset = position;
		this.owner = owner;
		Value = value;
	}

	/// <summary>
	/// Writes what the token names (a string operand is kept as 0x70000000 plus its index in the
	/// name table, ModuleRewriter.DecodeBody).
	/// </summary>
	internal override void EmitJump(CodeWriter writer)
	{
		SessionState.WriteToken(writer, Value);
	}
}

/// <summary>
/// An instruction with a 64-bit floating point operand (ldc.r8).
/// </summary>
internal class DoubleOperand : BranchBase
{
	internal double Value;

	internal DoubleOperand(int position, Owner owner, double value)
	{
		offset = position;
		this.owner = owner;
		Value = value;
	}

	internal override void EmitJump(CodeWriter writer)
	{
		writer.Write(new ResourceName(NumberFormatter.FormatDouble(Value)));
	}
}
