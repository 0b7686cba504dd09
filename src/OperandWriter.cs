internal partial class OperandWriter {
	/// <summary>
	/// Shorthand that passes false for the fourth argument.
	/// </summary>
	internal static void WriteOperands(CodeWriter writer, OperandEntry[] operands, OperandMode mode) {
		OperandWriter.WriteOperands(writer, operands, mode, false);
	}
}
