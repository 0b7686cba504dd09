internal class Emitter
{
	internal static void WriteMethodBody(DefinitionNode x, CodeWriter y, TableBuilder.MethodEntry aa)
	{
		// The argument list is written only when SmallTag is positive.
		if (aa.SmallTag > 0)
			ArgumentEmitter.Emit(y, aa, 0);

		y._3();
		// FlaggedFieldItem gets the full access set. Other items get only public and static.
		if (x is FlaggedFieldItem)
			Guard.WriteMemberModifiers(y, aa);
		else
			Guard.WriteFieldModifiers(y, aa);
		Guard.WriteAccessFlags(y, aa);
		y._1(Keywords.Class);

		y._1(new ClassNameSegment(x));

		if (aa.bxa != null)
		{
			OperandWriter.WriteOperands(y, aa.bxa, OperandMode.BaseFirst);
		}
	}
}
