/// <summary>
/// The operator part of PairType: a binary expression written as first, the operator and second,
/// in parentheses until NormalizeFinal marks it as standing on its own.
/// </summary>
partial class PairType
{
	/// <summary>
	/// Chooses the operator WriteOperator writes between the two operands.
	/// </summary>
	internal PairOperator opCode;

	/// <summary>
	/// Each operand is first simplified by DecodeState.Simplify and then normalized, so normalizing
	/// works on the simplified operand; this node itself is returned, so an operator node is never
	/// replaced here.
	/// </summary>
	internal override DataType Normalize()
	{
		first = DecodeState.Simplify(first);
		second = DecodeState.Simplify(second);
		first = first.Normalize();
		second = second.Normalize();
		return this;
	}

	/// <summary>
	/// Until NormalizeFinal marks the node, the whole expression is wrapped in parentheses, so a
	/// nested pair keeps its grouping whatever the operator; for example a Less pair of a and b is
	/// written as the open parenthesis, a, the padded less operator, b and the close parenthesis,
	/// and without the parentheses once finalized.
	/// </summary>
	internal override void Emit(CodeWriter writer)
	{
		if (!finalized)
			writer.Write(SyntaxTokens.ParenOpen);
		first.Emit(writer);
		WriteOperator(writer, opCode);
		second.Emit(writer);
		if (!finalized)
			writer.Write(SyntaxTokens.ParenClose);
	}

	/// <summary>
	/// Writes the operator with a space on each side.
	/// </summary>
	internal static void WriteOperator(CodeWriter writer, PairOperator op)
	{
		// Each case writes the padded token for its operator; a PairOperator value with no case
		// writes nothing, so its two operands would be written side by side.
		switch (op)
		{
			case PairOperator.Equal: writer.Write(SyntaxTokens.EqualOperatorPadded); break;
			case PairOperator.NotEqual: writer.Write(SyntaxTokens.NotEqualOperatorPadded); break;
			case PairOperator.Less: writer.Write(SyntaxTokens.LessOperatorPadded); break;
			case PairOperator.LessOrEqual: writer.Write(SyntaxTokens.LessOrEqualOperatorPadded); break;
			case PairOperator.Greater: writer.Write(SyntaxTokens.GreaterOperatorPadded); break;
			case PairOperator.GreaterOrEqual: writer.Write(SyntaxTokens.GreaterOrEqualOperatorPadded); break;
			case PairOperator.LogicalAnd: writer.Write(SyntaxTokens.LogicalAndOperatorPadded); break;
			case PairOperator.LogicalOr: writer.Write(SyntaxTokens.LogicalOrOperatorPadded); break;
			case PairOperator.ShiftLeft: writer.Write(SyntaxTokens.ShiftLeftOperatorPadded); break;
			case PairOperator.Add: writer.Write(SyntaxTokens.AddOperatorPadded); break;
			case PairOperator.Subtract: writer.Write(SyntaxTokens.MinusOperatorPadded); break;
			case PairOperator.Multiply: writer.Write(SyntaxTokens.MultiplyOperatorPadded); break;
			case PairOperator.Divide: writer.Write(SyntaxTokens.DivideOperatorPadded); break;
			case PairOperator.Remainder: writer.Write(SyntaxTokens.RemainderOperatorPadded); break;
			case PairOperator.And: writer.Write(SyntaxTokens.AndOperatorPadded); break;
			case PairOperator.Or: writer.Write(SyntaxTokens.OrOperatorPadded); break;
			case PairOperator.Xor: writer.Write(SyntaxTokens.XorOperatorPadded); break;
			case PairOperator.ShiftRight: writer.Write(SyntaxTokens.ShiftRightOperatorPadded); break;
		}
	}
}
