using System;

using System.Diagnostics.SymbolStore;

/// <summary>
/// Node for a 32-bit unsigned literal, with formatting left to SessionState.
/// </summary>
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
 
	internal override void Emit( CodeWriter x )
	{
		SessionState.WriteUnsigned( x, Value );
	}

	internal override void SerializeBody( Writer x )
	{
		x.Write( Value );
	}
	internal override void DeserializeBody(ByteReader x)
	{
		Value = x.ReadUInt32();
	}
}
