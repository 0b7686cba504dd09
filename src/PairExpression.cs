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

	internal PairExpression(DataType left, uint flags, DataType right, BinaryOperator op)
	{
		Left = left;
		Flags = flags;
		Right = right;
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
	internal override void EmitBody(CodeWriter writer)
	{
		writer.LineBreak();
		Left.Emit(writer);
		writer.Add(SyntaxTokens.SyntaxToken13);
		SessionState.WriteAssignedFieldName(writer, Flags);
		BinaryNode.WriteOperator(writer, Operator);
		Right.Emit(writer);
		writer.Add(SyntaxTokens.StatementEnd);
	}

	/// <summary>
	/// The order Left, Flags, Right, Operator must match DeserializeBody, which reads Operator back as a
	/// single byte.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		Left.Serialize(writer);
		writer.Write(Flags);

		Right.Serialize(writer);
		writer.Write((byte)Operator);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Left = NodeFactory.ReadExpressionNode(reader);
		Flags = reader.ReadUInt32();
		Right = NodeFactory.ReadExpressionNode(reader);
		Operator = (BinaryOperator)reader.ReadByte();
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
