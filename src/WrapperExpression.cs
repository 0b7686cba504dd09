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

	/// <summary>
	/// The token comes before the inner expression.
	/// </summary>
	internal override void Emit(CodeWriter x)
	{
		x.Add(SyntaxTokens.PointerMarker);
		Inner.Emit(x);
	}

	/// <summary>
	/// Only Inner is stored. The token is implied by the node type.
	/// </summary>
	internal override void SerializeBody(Writer x)
	{
		Inner.Serialize(x);
	}

	internal override void DeserializeBody(ByteReader x)
	{
		Inner = NodeFactory.ReadExpressionNode(x);
	}

	/// <summary>
	/// Normalizes the inner expression in place and keeps this wrapper.
	/// </summary>
	internal override DataType Normalize()
	{
		Inner = Inner.Normalize();
		return this;
	}
}
