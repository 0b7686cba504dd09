using System;
using System.Diagnostics.SymbolStore;

/// <summary>
/// Node for an expression followed by a bracketed second expression, written as First[Second].
/// </summary>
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

	internal override void Emit( CodeWriter x )
	{
		First.Emit( x );
		x.Write( SyntaxTokens.BracketOpen );
		Second.Emit( x );
		x.Write( SyntaxTokens.BracketClose );
	}

	internal override void SerializeBody( Writer x )
	{
		First.Serialize( x );
		Second.Serialize( x );
	}

	internal override void DeserializeBody( ByteReader x )
	{
		First = NodeFactory.ReadNode( x );
		Second = NodeFactory.ReadNode( x );
	}

	internal override DataType Normalize()
	{
		First = First.Normalize();

		// The second operand is bound to int, then simplified and finally normalized.
		DataType node = Second.Rebind( Token.Int );
		node = DecodeState.Simplify( node );
		Second = node.NormalizeFinal();

		return this;
	}

}
