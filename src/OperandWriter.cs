internal partial class OperandWriter {
	/// <summary>
	/// Shorthand that passes false for the fourth argument.
	/// </summary>
	internal static void WriteOperands(CodeWriter writer, ArrayEntry[] operands, OperandMode mode) {
		OperandWriter.WriteOperands(writer, operands, mode, false);
	}

	/// <summary>
	/// Writes a type's list of base types after its name: the separator, then each type, comma
	/// separated. An empty list writes nothing. trailing adds a separator after the last type.
	/// </summary>
	internal static void WriteOperands(CodeWriter writer, ArrayEntry[] operands, OperandMode mode, bool trailing) {
		if (operands.Length == 0) {
			return;
		}
		writer.Write(SyntaxTokens.SyntaxToken18);
		for (int i = 0; i < operands.Length; i++) {
			if (i > 0) {
				writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
			}
			OperandWriter.WriteType(writer, operands[i]);
		}
		if (trailing) {
			writer.Write(KnownNames.NoneValue);
		}
	}

	/// <summary>
	/// Explicit implementation: a member whose category is n implements a member of the n-th
	/// interface of its type, whose name and a dot go before the member's name.
	/// </summary>
	internal static void WriteExplicitInterface(CodeWriter writer, byte category, DefinitionNode type) {
		ArrayEntry[] operands = type.Definition.Interfaces;
		if (operands == null || category > operands.Length) {
			return;
		}
		OperandWriter.WriteType(writer, operands[category - 1]);
		writer.Write(SyntaxTokens.SyntaxToken13);
	}

	/// <summary>
	/// The entry's table is 1 (a type reference), 2 (a type of this module) or 27 (a type spec).
	/// </summary>
	private static void WriteType(CodeWriter writer, ArrayEntry entry) {
		switch (entry.Table) {
		case 1:
			IlWriter.WriteType(writer, Token.ReferencedType, entry.Row);
			return;
		case 2:
			IlWriter.WriteType(writer, Token.DefinedType, entry.Row);
			return;
		case 27:
			IlWriter.WriteType(writer, Token.SpecType, entry.Row);
			return;
		}
	}
}
