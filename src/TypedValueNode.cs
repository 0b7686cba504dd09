/*
 * A node for a checked conversion, written as checked((T)inner) with T taken from ConversionType.
 */
using System;
using System.Diagnostics.SymbolStore;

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

	internal override void Emit( CodeWriter writer )
	{
		writer.Write( Keywords.Checked );
		writer.Write( SyntaxTokens.ParenOpen );
		writer.Write( SyntaxTokens.ParenOpen );
		CoercionNode.WriteTypeName( writer, ConversionType );
		writer.Write( SyntaxTokens.ParenClose );
		Inner.Emit( writer );
		writer.Write( SyntaxTokens.ParenClose );
	}

	internal override void SerializeBody( Writer writer )
	{
		// The conversion type is one byte written ahead of the inner node, and DeserializeBody
		// reads them back in that order, so both methods must change together.
		writer.Write( (byte) ConversionType );
		Inner.Serialize( writer );
	}

	internal override void DeserializeBody( ByteReader reader )
	{
		ConversionType = (PrimitiveType) reader.ReadByte();
		Inner = NodeFactory.ReadNode( reader );
	}


	internal override DataType Normalize()
	{
		// Inner is simplified first and then normalized, and the node itself is returned.
		Inner = DecodeState.Simplify( Inner );
		Inner = Inner.Normalize();
		return this;
	}
}
