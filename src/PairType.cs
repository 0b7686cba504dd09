/// <summary>
/// The operator part of PairType: a binary expression written as first, the operator and second,
/// in parentheses until NormalizeFinal marks it as standing on its own.
/// </summary>
partial class PairType
{
	internal PairOperator opCode;

	internal override DataType Normalize()
	{
		first = DecodeState.Simplify(first);
		second = DecodeState.Simplify(second);
		first = first.Normalize();
		second = second.Normalize();
		return this;
	}

	internal override void Emit(CodeWriter writer)
	{
		if (!finalized)
			writer.Write(SyntaxTokens.SyntaxToken10);
		first.Emit(writer);
		WriteOperator(writer, opCode);
		second.Emit(writer);
		if (!finalized)
			writer.Write(SyntaxTokens.SyntaxToken12);
	}

	/// <summary>
	/// Writes the operator with a space on each side.
	/// </summary>
	internal static void WriteOperator(CodeWriter writer, PairOperator op)
	{
		switch (op)
		{
			case PairOperator.Equal: writer.Write(SyntaxTokens.SyntaxToken23); break;
			case PairOperator.NotEqual: writer.Write(SyntaxTokens.SyntaxToken25); break;
			case PairOperator.Less: writer.Write(SyntaxTokens.SyntaxToken30); break;
			case PairOperator.LessOrEqual: writer.Write(SyntaxTokens.SyntaxToken32); break;
			case PairOperator.Greater: writer.Write(SyntaxTokens.SyntaxToken34); break;
			case PairOperator.GreaterOrEqual: writer.Write(SyntaxTokens.SyntaxToken36); break;
			case PairOperator.LogicalAnd: writer.Write(SyntaxTokens.SyntaxToken38); break;
			case PairOperator.LogicalOr: writer.Write(SyntaxTokens.SyntaxToken40); break;
			case PairOperator.ShiftLeft: writer.Write(SyntaxTokens.SyntaxToken42); break;
			case PairOperator.Add: writer.Write(SyntaxTokens.SyntaxToken44); break;
			case PairOperator.Subtract: writer.Write(SyntaxTokens.SyntaxToken46); break;
			case PairOperator.Multiply: writer.Write(SyntaxTokens.SyntaxToken48); break;
			case PairOperator.Divide: writer.Write(SyntaxTokens.SyntaxToken50); break;
			case PairOperator.Remainder: writer.Write(SyntaxTokens.SyntaxToken52); break;
			case PairOperator.And: writer.Write(SyntaxTokens.SyntaxToken54); break;
			case PairOperator.Or: writer.Write(SyntaxTokens.SyntaxToken56); break;
			case PairOperator.Xor: writer.Write(SyntaxTokens.SyntaxToken62); break;
			case PairOperator.ShiftRight: writer.Write(SyntaxTokens.SyntaxToken64); break;
		}
	}
}
