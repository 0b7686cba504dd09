internal class MethodEmitter {
	internal static void EmitInterfaceHeader(DefinitionNode definition, CodeWriter writer, TableBuilder.MethodEntry entry) {
		// The attributes are written before the header line starts, and only when there are any.
		if (entry.SmallTag > 0) {
			ArgumentEmitter.Emit(writer, entry, 0);
		}
		writer.StartLine();
		// Nested interfaces (QuoteBlock) use a separate header writer.
		if (definition is QuoteBlock) {
			Guard.WriteMemberModifiers(writer, entry);
		}
		else {
			Guard.WriteFieldModifiers(writer, entry);
		}
		writer.Write(Keywords.Keyword64);
		writer.Write(new ClassNameSegment(definition));
		if (entry.Interfaces != null) {
			OperandWriter.WriteOperands(writer, entry.Interfaces, OperandMode.Parameters);
		}
	}
}
