/*
 * Holds a chain of expressions joined by one separator, with source output, byte serialization and
 * normalization of every item.
 */
using System;

partial class LogicalChainExpression : DataType
{
	internal DataType[] Items;
	internal bool isParenthesized;
	internal SeparatorKind Separator;
	
	internal LogicalChainExpression () { }

	internal LogicalChainExpression( SeparatorKind separator, DataType[] items )
	{
		Items = items;
		Separator = separator;
	}

	internal void Append( DataType item )
	{
		// Grows by copying into an array one slot longer, so each call copies every existing item,
		// and Items must already be set.
		DataType[] items = new DataType[Items.Length + 1];
		for( int i = 0; i < Items.Length; i++ )
		{
			items[i] = Items[i];
		}
		items[Items.Length] = item;
		Items = items;
	}

	internal void AppendWithSeparator( DataType item, SeparatorKind separator )
	{
		Append(item);
		// The separator given last replaces the one used between all the items of the chain.
		Separator = separator;
	}

	internal override NodeKind Type { get { return NodeKind.Sequence; } }

	internal override void Emit(CodeWriter writer)
	{
		if( !isParenthesized )
			writer.Write( SyntaxTokens.ParenOpen );

		int last = Items.Length - 1;

		for( int i = 0; i < Items.Length; i++ )
		{
			Items[i].Emit( writer );
			// Separators go only between items: three items give two separators.
			if( i < last )
			{
				TernaryExpression.WriteSeparator( writer, Separator );
			}
		}
		if( !isParenthesized )
			writer.Write( SyntaxTokens.ParenClose );
	}

	internal override void SerializeBody(Writer writer)
	{
		writer.Write( ( ushort ) Items.Length );
		for( int i = 0; i < Items.Length; i++ )
		{
			Items[i].Serialize( writer );
		}

		writer.Write( (byte) Separator );
		writer.Write( isParenthesized );
	}

	internal override void DeserializeBody( ByteReader reader )
	{
		int number = reader.ReadUInt16();
		Items = new DataType[number];
		for( int i = 0; i < number; i++ )
		{
			Items[i] = NodeFactory.ReadNode( reader );
		}
		// Same order as SerializeBody: count, items, separator byte, flag.
		Separator = (SeparatorKind) reader.ReadByte();
		isParenthesized = reader.ReadBool();
	}

	internal override DataType Normalize()
	{
		for( int i = 0; i < Items.Length; i++ )
		{
			DataType simplified = DecodeState.Simplify( Items[i] );
			Items[i] = simplified.Normalize();
		}
		return this;
	}

	internal override DataType NormalizeFinal()
	{
		isParenthesized = true;
		return Normalize();
	}
}
