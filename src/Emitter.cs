internal class Emitter
{
	internal static void WriteTypeHeader(DefinitionNode x, CodeWriter y, TableBuilder.MethodEntry definition)
	{
		// The argument list is written only when SmallTag is positive.
		if (definition.SmallTag > 0)
			ArgumentEmitter.Emit(y, definition, 0);

		y.LineBreak();
		// FlaggedFieldItem gets the full access set. Other items get only public and internal.
		if (x is FlaggedFieldItem)
			Guard.WriteMemberModifiers(y, definition);
		else
			Guard.WriteFieldModifiers(y, definition);
		Guard.WriteAccessFlags(y, definition);
		y.Add(Keywords.Class);

		y.Add(new ClassNameSegment(x));

		if (definition.Interfaces != null)
		{
			OperandWriter.WriteOperands(y, definition.Interfaces, OperandMode.BaseFirst);
		}
	}
}
