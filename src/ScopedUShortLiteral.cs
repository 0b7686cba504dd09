/*
 * UShortLiteral with its own node kind. Its Normalize wraps it in a UnaryNode once
 * DecodeState.resolvedCount is positive and otherwise returns it unchanged.
 */
using System;
internal class ScopedUShortLiteral : UShortLiteral
{
	internal ScopedUShortLiteral()
	{
	}
	internal ScopedUShortLiteral(ushort value)
	{
		this.Value = value;
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.ScopedUShort;
		}
	}
	internal override DataType Normalize()
	{
		if (DecodeState.resolvedCount <= 0)
		{
			return this;
		}
		return new UnaryNode(this);
	}
}
