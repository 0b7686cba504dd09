using System;
using System.Diagnostics.SymbolStore;

/// <summary>
/// String literal (ldstr): Value is the string's index in the name table; the text is written
/// escaped between two string delimiters.
/// </summary>
class StringLiteralNode : DataType
{
	internal int Value;

	internal StringLiteralNode () { }

	internal StringLiteralNode( int value )
	{
		Value = value;
	}

	internal override NodeKind Type { get { return NodeKind.IntegerLiteral; } }
 
	internal override void Emit( CodeWriter x )
	{
		x.Write( SyntaxTokens.StringDelimiter );
		x.Write( new NumberText( Value ) );
		x.Write( SyntaxTokens.StringDelimiter );
	}

	internal override void SerializeBody( Writer x )
	{
		x.Write( Value );
	}

	internal override void DeserializeBody(ByteReader x)
	{
		Value = x.ReadInt32();
	}
}
