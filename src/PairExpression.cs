using System;

internal partial class PairExpression : CodeNode
{
	internal DataType Left;
	internal uint Flags;
	internal DataType Right;
	internal BinaryOperator Operator;

	internal PairExpression()
	{
	}

	internal PairExpression(DataType x, uint y, DataType z, BinaryOperator op)
	{
		Left = x;
		Flags = y;
		Right = z;
		Operator = op;
	}

	internal override ElementKind Type
	{
		get
		{
			return ElementKind.CIL_NewArr;
		}
	}

	/// <summary>
	/// Writes Left, SyntaxToken13, the Flags text and the Operator text, then Right, then StatementEnd.
	/// </summary>
	internal override void EmitBody(CodeWriter x)
	{
		x.LineBreak();
		Left.Emit(x);
		x.Add(SyntaxTokens.SyntaxToken13);
		SessionState.WriteAssignedFieldName(x, Flags);
		BinaryNode.WriteOperator(x, Operator);
		Right.Emit(x);
		x.Add(SyntaxTokens.StatementEnd);
	}

	/// <summary>
	/// The order Left, Flags, Right, Operator must match DeserializeBody, which reads Operator back as a
	/// single byte.
	/// </summary>
	internal override void SerializeBody(Writer x)
	{
		Left.Serialize(x);
		x.Write(Flags);

		Right.Serialize(x);
		x.Write((byte)Operator);
	}

	internal override void DeserializeBody(ByteReader x)
	{
		Left = NodeFactory.ReadExpressionNode(x);
		Flags = x.ReadUInt32();
		Right = NodeFactory.ReadExpressionNode(x);
		Operator = (BinaryOperator)x.ReadByte();
	}

	/// <summary>
	/// Right is rebound using the type derived from Flags before its final pass. Left gets only
	/// Normalize.
	/// </summary>
	internal override CodeNode Normalize()
	{
		Right = Right.Rebind(DecodeState.GetFieldType(Flags));
		Right = DecodeState.Simplify(Right);

		Left = Left.Normalize();

		Right = Right.NormalizeFinal();

		return this;
	}
}
