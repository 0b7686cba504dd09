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
 
	internal override void Emit( CodeWriter writer )
	{
		writer.Write( SyntaxTokens.StringDelimiter );
		writer.Write( new NumberText( Value ) );
		writer.Write( SyntaxTokens.StringDelimiter );
	}

	internal override void SerializeBody( Writer writer )
	{
		writer.Write( Value );
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Value = reader.ReadInt32();
	}
}
