/// <summary>
/// Branch operand holding one byte; EmitJump writes it as a name, in hex after the hex prefix when
/// HexValues is on (26 gives 1A), otherwise in decimal.
/// </summary>
internal class ByteOperand : BranchBase {
	internal byte Value;
	internal ByteOperand(int offset, Owner kind, byte value) {
		this.offset = offset;
		this.owner = kind;
		this.Value = value;
	}
	internal override void EmitJump(CodeWriter writer) {
		if (DisplayOptions.HexValues) {
			writer.Write(new ResourceName(Prefix.Hex + this.Value.ToString("X")));
			return;
		}
		writer.Write(new ResourceName(this.Value.ToString()));
	}
}
