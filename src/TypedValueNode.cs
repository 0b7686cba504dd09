using System;
using System.Diagnostics.SymbolStore;

/// <summary>
/// Node for a checked conversion of an inner expression to a primitive type.
/// </summary>
class TypedValueNode : DataType
{
	internal DataType Inner;
	internal PrimitiveType ConversionType;

	internal TypedValueNode () { }

	internal TypedValueNode( DataType inner, PrimitiveType type )
	{
		Inner = inner;
		ConversionType = type;
	}

	internal override NodeKind Type { get { return NodeKind.CheckedConversion; } }

	internal override bool IsReference { get { return true; } }

	internal override void Emit( CodeWriter x )
	{
		// Two opening tokens are written and then two closing ones: one pair wraps the checked
		// body and the other the type, with the operand placed between them.
		x.Write( Keywords.Checked );
		x.Write( SyntaxTokens.ParenOpen );
		x.Write( SyntaxTokens.ParenOpen );
		CoercionNode.WriteTypeName( x, ConversionType );
		x.Write( SyntaxTokens.ParenClose );
		Inner.Emit( x );
		x.Write( SyntaxTokens.ParenClose );
	}

	internal override void SerializeBody( Writer x )
	{
		// The type is written first and then the inner node; DeserializeBody reads them back in
		// this order.
		x.Write( (byte) ConversionType );
		Inner.Serialize( x );
	}

	internal override void DeserializeBody( ByteReader x )
	{
		// The conversion type is held in a single byte.
		ConversionType = (PrimitiveType) x.ReadByte();
		Inner = NodeFactory.ReadNode( x );
	}


	internal override DataType Normalize()
	{
		Inner = DecodeState.Simplify( Inner );
		Inner = Inner.Normalize();
		return this;
	}
}
