/*
 * A node of two subtrees, written as First followed by Second in brackets, that reports itself as
 * a call node. Serialization writes First then Second, and DeserializeBody reads them back in that
 * order.
 */
using System;
using System.Diagnostics.SymbolStore;

class PairNode : DataType
{
	internal DataType First;
	internal DataType Second;

	internal PairNode() { }

	internal PairNode( DataType first, DataType second )
	{
		First = first;
		Second = second;
	}

	internal override NodeKind Type { get { return NodeKind.Call; } }

	internal override bool IsReference { get { return true; } }

	internal override void Emit( CodeWriter writer )
	{
		First.Emit( writer );
		writer.Write( SyntaxTokens.BracketOpen );
		Second.Emit( writer );
		writer.Write( SyntaxTokens.BracketClose );
	}

	internal override void SerializeBody( Writer writer )
	{
		First.Serialize( writer );
		Second.Serialize( writer );
	}

	internal override void DeserializeBody( ByteReader reader )
	{
		First = NodeFactory.ReadNode( reader );
		Second = NodeFactory.ReadNode( reader );
	}

	internal override DataType Normalize()
	{
		First = First.Normalize();

		// Only Second is rebound to int and simplified before its final normalization; First gets
		// just an ordinary Normalize.
		DataType node = Second.Rebind( Token.Int );
		node = DecodeState.Simplify( node );
		Second = node.NormalizeFinal();

		return this;
	}

}
