/*
 * A tree node holding a 64-bit integer literal, written as hex or decimal per DisplayOptions and
 * serialized as eight bytes.
 */
using System;
using System.Diagnostics.SymbolStore;

class LongLiteralNode : DataType
{
	internal long Value;

	internal LongLiteralNode () { }

	internal LongLiteralNode( long value )
	{
		Value = value;
	}

	internal override NodeKind Type { get { return NodeKind.LongLiteral; } }
 
	internal override void Emit( CodeWriter writer )
	{
		if( DisplayOptions.HexValues ) // hexa cisla
		{
			// Negative values print as their two's complement in hex: -1 becomes the prefix plus
			// FFFFFFFFFFFFFFFF.
			writer.Write( new ResourceName( Prefix.Hex + Value.ToString( "X" ) ) );
		}
		else
		{
			writer.Write( new ResourceName( Value.ToString() ) );
		}
	}

	internal override void SerializeBody( Writer writer )
	{
		writer.Write( Value );
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Value = reader.ReadInt64();
	}
}
