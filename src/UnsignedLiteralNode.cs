/*
 * A node holding a 32-bit unsigned literal, written through SessionState.WriteUnsigned and
 * serialized as four bytes that DeserializeBody reads back with ReadUInt32.
 */
using System;

using System.Diagnostics.SymbolStore;

class UnsignedLiteralNode : DataType
{
	internal uint Value;
	 
	internal UnsignedLiteralNode() { }

	internal UnsignedLiteralNode( uint x )
	{
		Value = x;
	}

	internal override NodeKind Type { get { return NodeKind.UnsignedLiteral; } }

	internal override bool IsReference { get { return true; } }
 
	internal override void Emit( CodeWriter writer )
	{
		SessionState.WriteUnsigned( writer, Value );
	}

	internal override void SerializeBody( Writer writer )
	{
		writer.Write( Value );
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		Value = reader.ReadUInt32();
	}
}
