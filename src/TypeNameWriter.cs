/*
 * Turns custom attribute rows into source text: the attribute's type name, then a parenthesized
 * list of constructor and named argument values decoded from its blob. WriteAttribute picks the
 * constructor from the method or member reference table, and WriteArguments walks the blob.
 * WriteArguments sets the Buffer of one shared static reader, and WriteValue, WriteString and
 * ReadCompressedLength all read from it. Each read therefore continues where the previous one
 * stopped, so the order of calls must match the order of the blob. A static StringBuilder is
 * likewise shared between the static constructor and NormalizeTypeName.
 */
using System;
using System.Collections;

partial class TypeNameWriter
{
	/// <summary>
	/// shortTypeName and longTypeName are assembled once by the static constructor from string
	/// fragments.
	/// </summary>
	static string shortTypeName;
	static string longTypeName;
	static System.Text.StringBuilder builder = new System.Text.StringBuilder( 100 );
	static string suffix = Strings.Fragment75();
	/// <summary>
	/// reader holds the argument blob being decoded; blobReader is separate so WriteBlobElementType
	/// does not move reader's position.
	/// </summary>
	static ByteReader reader = new ByteReader();
	static ByteReader blobReader = new ByteReader();

	static TypeNameWriter()
	{
		// Each string starts from an emptied builder so the fragments of the two names do not run
		// together.
		builder.Length = 0;
		builder.Append( Strings.Fragment513() );
		builder.Append( Strings.Fragment761() );
		builder.Append( Strings.Fragment278() );
		builder.Append( Strings.Fragment688() );
		builder.Append( Strings.Fragment566() );
		builder.Append( Strings.Fragment221() );
		shortTypeName = builder.ToString();
		
		builder.Length = 0;
		builder.Append( Strings.Fragment835() );
		builder.Append( Strings.Fragment688() );
		builder.Append( Strings.Fragment513() );
		builder.Append( Strings.Fragment761() );
		builder.Append( Strings.Fragment835() );
		builder.Append( Strings.Fragment688() );
		builder.Append( Strings.Fragment278() );
		builder.Append( Strings.Fragment688() );
		builder.Append( Strings.Fragment566() );
		builder.Append( Strings.Fragment221() );
		longTypeName = builder.ToString();
	}

	static string TrimSuffix( string name )
	{
		// Only one trailing copy of suffix is removed; a name without it is returned unchanged.
		if( name.EndsWith( suffix ) )
		{
			return name.Substring( 0, name.Length - suffix.Length );
		}
		return name;
	}

	static void WriteArguments( CodeWriter writer, byte[] signature, EntryTable.EntryRecord entry )
	{
		reader.Buffer = signature;

		bool first = true;

		// Layer gives how many leading values come before the named arguments. Their types come
		// from ParamsTable rows Start to Start + Layer - 1, and each value is read from the blob
		// in that order.
		int genericCount = entry.Layer;
		if( genericCount > 0 )
		{
			ArrayList list = ResourceTable.ParamsTable.entries;
			for( int i = 0; i < genericCount; i++ )
			{
				if( first )
				{
					writer.Write( SyntaxTokens.ParenOpen );
					first = false;
				}
				if( i > 0 )
				{
					writer.Write( SyntaxTokens.ListSeparatorTrailingSpace );
				}
				FlagRecordCollection.FlagRecord record = list[entry.Start + i] as FlagRecordCollection.FlagRecord;
				// Length is passed as the type's row, which WriteValue uses only for enum-typed
				// values.
				WriteValue( writer, record.Category, record.Length );
			}
		}

		// Per the CustomAttrib blob layout, a two-byte count of named arguments follows the fixed
		// values.
		int count = reader.ReadUInt16();
		for( int i = 0; i < count; i++ )
		{
			if( first )
			{
				writer.Write( SyntaxTokens.ParenOpen );
				first = false;
			}
			// With earlier fixed values the first named argument also needs a separator: two fixed
			// values and one named argument give (a, b, Name = c).
			if( i > 0 || genericCount > 0 )
			{
				writer.Write( SyntaxTokens.ListSeparatorTrailingSpace );
			}

			// Skips the byte marking the named argument as a field or a property, which the text
			// does not need.
			reader.Position++;
			Token token = ReadElementType( reader );
			
			writer.Write( new ResourceName( reader.ReadString( ReadCompressedLength() ) ) );
			writer.Write( SyntaxTokens.AssignOperatorPadded );
			WriteValue( writer, token, 0 );
		}

		// Parentheses are written only when at least one value was written, so an attribute with
		// neither kind gets none.
		if( !first )
		{
			writer.Write( SyntaxTokens.ParenClose );
		}
	}

	static void WriteArguments( CodeWriter writer, byte[] signature, ModifierTable.ModifierEntry memberRef )
	{
		reader.Buffer = signature;

		// generic arguments
		bool first = true;

		// Rank gives the count of leading values and Size the first ParamTypesTable row; each
		// row's TypeKind and TypeRow give the value's type.
		int genericCount = memberRef.Rank;
		if( genericCount > 0 )
		{
			ArrayList list = ResourceTable.ParamTypesTable.entries;
			for( int i = 0; i < genericCount; i++ )
			{
				if( first )
				{
					writer.Write( SyntaxTokens.ParenOpen );
					first = false;
				}
				if( i > 0 )
				{
					writer.Write( SyntaxTokens.ListSeparatorTrailingSpace );
				}
				DataRecordTable.DataRecord parameter = list[memberRef.Size + i] as DataRecordTable.DataRecord;
				WriteValue( writer, parameter.TypeKind, parameter.TypeRow );
			}
		}

		// method arguments
		int count = reader.ReadUInt16();
		for( int i = 0; i < count; i++ )
		{
			if( first )
			{
				writer.Write( SyntaxTokens.ParenOpen );
				first = false;
			}
			if( i > 0 || genericCount > 0 )
			{
				writer.Write( SyntaxTokens.ListSeparatorTrailingSpace );
			}
			reader.Position++;
			Token token = ReadElementType( reader );
			writer.Write( new ResourceName( reader.ReadString( ReadCompressedLength() ) ) );
			writer.Write( SyntaxTokens.AssignOperatorPadded );
			WriteValue( writer, token, 0 );
		}

		if( !first )
		{
			writer.Write( SyntaxTokens.ParenClose );
		}
	}

	static Token ReadElementType( ByteReader source )
	{
		byte code = source.ReadByte();
		// Codes outside 2 to 14 map to Token.Other.
		switch( code )
		{
			case 2:// bool
				return Token.Bool;
			case 3:// char
				return Token.Char;
			case 4:// sbyte
				return Token.SByte;
			case 5:// byte
				return Token.Byte;
			case 6:// short
				return Token.Short;
			case 7:// ushort
				return Token.UShort;
			case 8:// int
				return Token.Int;
			case 9:// uint
				return Token.UInt;
			case 10:// long
				return Token.Long;
			case 11:// ulong
				return Token.ULong;
			case 12:// float
				return Token.Float;
			case 13:// double
				return Token.Double;
			case 14:// string
				return Token.String;
			default:
				return Token.Other;
		}
	}
	
	static string NormalizeTypeName( string name )
	{
		// Reuses the shared builder: '+' becomes '.' and copying stops at the first comma, so
		// "Outer+Inner, Lib" becomes "Outer.Inner".
		builder.Length = 0;
		for( int n = 0; n < name.Length; n++ )
		{
			if( name[n] == '+' )
			{
				builder.Append( '.' );
			}
			else if( name[n] == ',' ) // End of assembly qualified part
			{
				break;
			}
			else
				builder.Append( name[n] );
		}
		return builder.ToString();
	}

	static long ReadConstant( FieldNode enumNode )
	{
		long value = 0;
		// If no bit from 0x02 to 0x80 is set, the value is a four-byte int; otherwise the lowest
		// such bit picks the width. So Modifiers 0x08 reads an Int16, 0x0A reads a byte, and bit
		// 0x01 alone still reads an int.
		if( ( enumNode.Modifiers & 0xFE ) == 0 )
		{
			value = reader.ReadInt32();
		}
		else if( ( enumNode.Modifiers & 2 ) != 0 )
		{
			value = reader.ReadByte();
		}
		else if( ( enumNode.Modifiers & 4 ) != 0 )
		{
			value = reader.ReadSByte();
		}
		else if( ( enumNode.Modifiers & 8 ) != 0 )
		{
			value = reader.ReadInt16();
		}
		else if( ( enumNode.Modifiers & 16 ) != 0 )
		{
			value = reader.ReadUInt16();
		}
		else if( ( enumNode.Modifiers & 0x20 ) != 0 )
		{
			value = reader.ReadUInt32();
		}
		else if( ( enumNode.Modifiers & 0x40 ) != 0 )
		{
			value = reader.ReadInt64();
		}
		else if( ( enumNode.Modifiers & 0x80 ) != 0 )
		{
			// Values above long.MaxValue wrap to negative in the cast.
			value = ( long ) reader.ReadUInt64();
		}
		return value;
	}

	static void WriteBlobElementType( CodeWriter writer, int blobIndex )
	{
		ByteBlobTable.ByteBlobEntry entry = ResourceTable.BlobsTable.entries[blobIndex] as ByteBlobTable.ByteBlobEntry;
		blobReader.Buffer = entry.Data;
		// The blob's first byte is skipped and the next one is read as an element type.
		blobReader.Position++;
		Token token = ReadElementType( blobReader );
		WriteElementType( writer, token );
	}

	static int ReadCompressedLength()
	{
		int length;
		byte first = reader.ReadByte();
		// ECMA-335 compressed length: 0xxxxxxx is one byte, 10xxxxxx two bytes with 14 bits, and
		// 110xxxxx four bytes with 29 bits; 0x81 0x2C gives (0x01 << 8) | 0x2C = 300.
		if( ( first & 0x80 ) == 0 )// zero in msb, lenght in first octet
		{
			length = first;
		}
		else
		{
			byte second = reader.ReadByte();
			if( ( first & 0x40 ) == 0 )
			{
				first &= 0x3f;
				length = first << 8 | second;
			}
			else
			{
				byte third = reader.ReadByte();
				byte fourth = reader.ReadByte();
				first &= 0x1f;
				length = first << 24 | second << 16 | third << 8 | fourth;
			}
		}
		return length;
	}

	static ResourceName GetKeyword( byte code )
	{
		switch( code )
		{
			case 2:
				return KeywordTokens.PrimaryKeyword; 
			case 3:
				return KeywordTokens.Keyword02; 
			case 4:
				return KeywordTokens.Keyword03; 
			case 5:
				return KeywordTokens.Keyword04; 
			case 6:
				return KeywordTokens.Keyword05; 
			case 7:
				return KeywordTokens.Keyword06; 
			case 8:
				return KeywordTokens.Keyword07; 
			case 9:
				return KeywordTokens.Keyword08; 
			case 10:
				return KeywordTokens.Keyword09; 
			case 11:
				return KeywordTokens.Keyword10; 
			case 12:
				return KeywordTokens.Keyword11; 
			case 15:
				return KeywordTokens.Keyword12; 
			case 19:
				return KeywordTokens.Keyword13; 
			case 20:
				return KeywordTokens.Keyword14; 
			case 21:
				return KeywordTokens.Keyword15; 
			case 22:
				return KeywordTokens.Keyword16; 
			case 23:
				return KeywordTokens.Keyword17; 
			case 25:
				return KeywordTokens.Keyword18; 
			case 26:
				return KeywordTokens.Keyword19; 
			case 27:
				return KeywordTokens.Keyword20; 
			case 28:
				return KeywordTokens.Keyword21; 
			case 29:
				return KeywordTokens.Keyword22; 
			case 30:
				return KeywordTokens.Keyword23; 
			case 31:
				return KeywordTokens.Keyword24; 
			case 32:
				return KeywordTokens.Keyword25; 
			case 34:
				return KeywordTokens.Keyword26; 
			case 35:
				return KeywordTokens.Keyword27; 
			case 36:
				return KeywordTokens.Keyword28; 
			case 37:
				return KeywordTokens.Keyword29; 
			case 38:
				return KeywordTokens.Keyword30; 
			case 40:
				return KeywordTokens.Keyword31; 
			case 42:
				return KeywordTokens.Keyword32; 
			case 43:
				return KeywordTokens.Keyword33; 
			case 44:
				return KeywordTokens.Keyword34;
			case 45:
				return KeywordTokens.Keyword35;
		}
		
		// Codes without a keyword, such as 13 or 14, give ZeroName.
		return KnownNames.ZeroName;
	}

	/// <summary>
	/// Writes a custom attribute: its type name without the trailing suffix, then its arguments.
	/// Flags is the constructor's CustomAttributeType tag (2 a method of this module, 3 a member
	/// reference) and Offset the constructor's row.
	/// </summary>
	internal static void WriteAttribute( CodeWriter writer, CustomAttributeTable.ResourceEntry attribute )
	{
		byte[] data = attribute.Data;
		if( data == null )
		{
			data = new byte[ 0 ];
		}
		// The blob begins with its 2-byte prolog (0x0001); the argument values follow it.
		if( data.Length >= 2 )
		{
			// Copying the rest into a new array leaves attribute.Data untouched; a blob of under
			// two bytes is kept as it is.
			byte[] values = new byte[ data.Length - 2 ];
			Array.Copy( data, 2, values, 0, values.Length );
			data = values;
		}
		// With Flags 2 the type name comes from the type that owns the constructor's node;
		// otherwise it comes from the TypeRef row the member reference points at.
		if( attribute.Flags == 2 )
		{
			EntryTable.EntryRecord constructor = ResourceTable.MethodDefsTable.entries[ attribute.Offset ] as EntryTable.EntryRecord;
			DefinitionNode owner = constructor.Node.Parent as DefinitionNode;
			writer.Write( new ResourceName( TrimSuffix( NameBuilder.FormatTypeName( owner.Definition ) ) ) );
			// A blob holding only the prolog leaves no bytes, so no argument list is written at
			// all.
			if( data.Length > 0 )
			{
				WriteArguments( writer, data, constructor );
			}
			return;
		}
		ModifierTable.ModifierEntry reference = ResourceTable.MemberRefsTable.entries[ attribute.Offset ] as ModifierTable.ModifierEntry;
		TypeRefTable.TypeRefRow type = ResourceTable.TypeRefsTable.entries[ reference.DefinitionIndex ] as TypeRefTable.TypeRefRow;
		writer.Write( new ResourceName( TrimSuffix( NameBuilder.FormatMemberName( type ) ) ) );
		if( data.Length > 0 )
		{
			WriteArguments( writer, data, reference );
		}
	}

	/// <summary>
	/// The keyword of an element type read by ReadElementType; Other writes nothing.
	/// </summary>
	internal static void WriteElementType( CodeWriter writer, Token token )
	{
		IEmitItem keyword = token == Token.Other ? null : IlWriter.GetPrimitive( token );
		if( keyword != null )
		{
			writer.Write( keyword );
		}
	}

	/// <summary>
	/// Reads one argument value of the given type from the shared reader and writes it as a literal.
	/// An argument of a defined or referenced type is an enum: its int value is written with a cast
	/// to that type (row index). object arguments carry their own element type first.
	/// </summary>
	internal static void WriteValue( CodeWriter writer, Token token, int index )
	{
		switch( token )
		{
			case Token.Bool:
				// Any nonzero byte reads as true.
				writer.Write( reader.ReadByte() != 0 ? Keywords.True : Keywords.False );
				return;
			case Token.Char:
				// A char is one UTF-16 code unit of two bytes.
				writer.Write( CharHelper.FormatCharLiteral( ( char ) reader.ReadUInt16() ) );
				return;
			case Token.SByte:
				WriteNumber( writer, reader.ReadSByte(), false );
				return;
			case Token.Byte:
				WriteNumber( writer, reader.ReadByte(), true );
				return;
			case Token.Short:
				WriteNumber( writer, reader.ReadInt16(), false );
				return;
			case Token.UShort:
				WriteNumber( writer, reader.ReadUInt16(), true );
				return;
			case Token.Int:
				WriteNumber( writer, reader.ReadInt32(), false );
				return;
			case Token.UInt:
				WriteNumber( writer, reader.ReadUInt32(), true );
				return;
			case Token.Long:
				WriteNumber( writer, reader.ReadInt64(), false );
				return;
			case Token.ULong:
				// ulong is formatted here rather than by WriteNumber, whose long parameter cannot
				// hold values above long.MaxValue.
				ulong value = reader.ReadUInt64();
				writer.Write( new ResourceName( DisplayOptions.HexValues ? Prefix.Hex + value.ToString( "X" ) : value.ToString() ) );
				return;
			case Token.Float:
				writer.Write( new ResourceName( NumberFormatter.FormatFloat( reader.ReadSingle() ) ) );
				return;
			case Token.Double:
				writer.Write( new ResourceName( NumberFormatter.FormatDouble( reader.ReadDouble() ) ) );
				return;
			case Token.String:
				WriteString( writer );
				return;
			case Token.DefinedType:
			case Token.ReferencedType:
				writer.Write( SyntaxTokens.ParenOpen );
				// Only this case uses index, as the table row of the enum type.
				IlWriter.WriteType( writer, token, index );
				writer.Write( SyntaxTokens.ParenClose );
				WriteNumber( writer, reader.ReadInt32(), false );
				return;
			case Token.Object:
				WriteValue( writer, ReadElementType( reader ), 0 );
				return;
		}
	}

	/// <summary>
	/// A SerString: compressed length, then UTF-8 bytes; 0xFF stands for null.
	/// </summary>
	static void WriteString( CodeWriter writer )
	{
		// The byte is checked without being read, so for a non-null string ReadCompressedLength
		// still reads the whole length.
		if( reader.Buffer[ reader.Position ] == 0xFF )
		{
			reader.Position++;
			writer.Write( Keywords.Null );
			return;
		}
		string text = reader.ReadString( ReadCompressedLength() );
		writer.Write( new LiteralText( "\"" + NumberFormatter.EscapeString( text ) + "\"" ) );
	}

	static void WriteNumber( CodeWriter writer, long value, bool unsigned )
	{
		// Negative signed values stay decimal even in hex mode: -5 prints as -5, while 255 prints
		// as the hex prefix plus FF.
		if( DisplayOptions.HexValues && ( unsigned || value >= 0 ) )
		{
			writer.Write( new ResourceName( Prefix.Hex + value.ToString( "X" ) ) );
			return;
		}
		writer.Write( new ResourceName( value.ToString() ) );
	}
}
