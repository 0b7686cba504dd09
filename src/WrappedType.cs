/// <summary>
/// The operator part of WrappedType: a prefix operator written before the inner expression.
/// </summary>
partial class WrappedType
{
	internal WrapOperator opCode;

	internal override DataType Normalize()
	{
		inner = DecodeState.Simplify(inner);
		inner = inner.Normalize();
		return this;
	}

	internal override void Emit(CodeWriter writer)
	{
		switch (opCode)
		{
			case WrapOperator.Negate: writer.Write(SyntaxTokens.MinusOperator); break;
			case WrapOperator.Not: writer.Write(SyntaxTokens.NotOperator); break;
			case WrapOperator.Complement: writer.Write(SyntaxTokens.ComplementOperator); break;
		}
		inner.Emit(writer);
	}
}
