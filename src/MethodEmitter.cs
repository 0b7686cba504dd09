internal class MethodEmitter {
	internal static void EmitCallInstruction(DefinitionNode definition, CodeWriter writer, TableBuilder.TypeEntry entry) {
		// Generic arguments are written before the header line starts, and only when the arity is
		// above zero.
		if (entry.GenericArity > 0) {
			ArgumentEmitter.Write(writer, entry, 0);
		}
		writer.StartLine();
		// Static definitions use a separate header writer.
		if (definition is StaticDefinition) {
			Guard.WriteStaticHeader(writer, entry);
		}
		else {
			Guard.WriteHeader(writer, entry);
		}
		writer.Write(Keywords.Keyword64);
		writer.Write(new ClassNameSegment(definition));
		if (entry.Operands != null) {
			OperandWriter.WriteOperands(writer, entry.Operands, OperandMode.Parameters);
		}
	}
}
