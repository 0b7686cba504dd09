/*
 * Wraps one expression and emits it behind a pointer marker token. It reports itself as a
 * reference, and serializes and normalizes only the inner node.
 */
using System;

internal class WrapperExpression : DataType
{
	internal DataType Inner;


	internal WrapperExpression()
	{
	}

	internal WrapperExpression(DataType inner)
	{
		Inner = inner;
	}

	internal override NodeKind Type
	{
		get
		{
			return NodeKind.CIL_Unaligned;
		}
	}

	internal override bool IsReference
	{
		get
		{
			return true;
		}
	}

	internal override void Emit(CodeWriter writer)
	{
		writer.Add(SyntaxTokens.PointerMarker);
		Inner.Emit(writer);
	}

	internal override void SerializeBody(Writer writer)
	{
		Inner.Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		// NodeFactory picks the inner node's type while reading.
		Inner = NodeFactory.ReadExpressionNode(reader);
	}

	internal override DataType Normalize()
	{
		Inner = Inner.Normalize();
		return this;
	}
}
