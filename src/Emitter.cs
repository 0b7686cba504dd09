/// <summary>
/// Writes a type declaration header: ArgumentEmitter output when SmallTag is positive, a line
/// break, access modifiers chosen by node kind, keywords for the abstract and sealed bits, the
/// class keyword and name, then any interface operands.
/// </summary>
internal class Emitter
{
	internal static void WriteTypeHeader(DefinitionNode node, CodeWriter writer, TableBuilder.MethodEntry definition)
	{
		if (definition.SmallTag > 0)
			ArgumentEmitter.Emit(writer, definition, 0);

		writer.LineBreak();
		// FlaggedFieldItem gets the full access set. Other items get only public and internal.
		if (node is FlaggedFieldItem)
			Guard.WriteMemberModifiers(writer, definition);
		else
			Guard.WriteFieldModifiers(writer, definition);
		Guard.WriteAccessFlags(writer, definition);
		writer.Add(Keywords.Class);

		writer.Add(new ClassNameSegment(node));

		if (definition.Interfaces != null)
		{
			OperandWriter.WriteOperands(writer, definition.Interfaces, OperandMode.BaseFirst);
		}
	}
}
