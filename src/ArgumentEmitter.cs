/// <summary>
/// Writes the custom attributes of several kinds of table rows as bracketed text, one overload per
/// owner kind. Each overload treats two of the owner's fields as a count and a first row, and reads
/// that many consecutive rows of ResourceTable.NamesTable. Each row goes to
/// TypeNameWriter.WriteAttribute for its name and arguments. The FlagRecord overload writes all
/// attributes inline inside one bracket pair; every other overload puts each attribute on a new
/// line in its own brackets.
/// </summary>
class ArgumentEmitter
{
	internal static void Emit( CodeWriter writer, EntryTable.EntryRecord owner, DefinitionStyle style )
	{
		// Group is the attribute count and Length the first row; with Group 2 and Length 10, rows
		// 10 and 11 are written.
		for( int n = 0; n < owner.Group; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.Length + n] as CustomAttributeTable.ResourceEntry;
			// The line break comes before each attribute, so with a count of zero nothing at all
			// is written.
			writer.NewLine();
			writer.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( writer, attribute );
			writer.Write( SyntaxTokens.BracketClose );
		}
	}

	internal static void Emit( CodeWriter writer, FlagRecordCollection.FlagRecord owner, DefinitionStyle style )
	{
		// The bracket pair is written even when Priority is 0, giving empty brackets followed by
		// NoneValue.
		writer.Write( SyntaxTokens.BracketOpen );
		// Priority is the count and Tag the first row; three attributes come out as [A, B, C],
		// joined by ListSeparatorTrailingSpace.
		for( int n = 0; n < owner.Priority; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.Tag + n] as CustomAttributeTable.ResourceEntry;
			if( n > 0 )
			{
				writer.Write( SyntaxTokens.ListSeparatorTrailingSpace );
			}
			TypeNameWriter.WriteAttribute( writer, attribute );
		}
		writer.Write( SyntaxTokens.BracketClose );
		writer.Write( KnownNames.NoneValue );
	}

	internal static void Emit( CodeWriter writer, Layout.FieldRow owner, DefinitionStyle style )
	{
		// AttributeCount is the count and AttributeStart the first row.
		for( int n = 0; n < owner.AttributeCount; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.AttributeStart + n] as CustomAttributeTable.ResourceEntry;
			writer.NewLine();
			writer.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( writer, attribute );
			writer.Write( SyntaxTokens.BracketClose );
		}
	}

	internal static void Emit( CodeWriter writer, PooledNameSymbol owner, DefinitionStyle style )
	{
		// Offset is the count and Token the first row.
		for( int n = 0; n < owner.Offset; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.Token + n] as CustomAttributeTable.ResourceEntry;
			writer.NewLine();
			writer.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( writer, attribute );
			writer.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// Code is the count and Extra the first row (saved right after Code).
	/// </summary>
	internal static void Emit( CodeWriter writer, SavedItem owner, DefinitionStyle style )
	{
		for( int n = 0; n < owner.Code; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.Extra + n] as CustomAttributeTable.ResourceEntry;
			writer.NewLine();
			writer.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( writer, attribute );
			writer.Write( SyntaxTokens.BracketClose );
		}
	}

	internal static void Emit( CodeWriter writer, ValueItem owner, DefinitionStyle style )
	{
		// SortOrder is the count and Size the first row.
		for( int n = 0; n < owner.SortOrder; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.Size + n] as CustomAttributeTable.ResourceEntry;
			writer.NewLine();
			writer.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( writer, attribute );
			writer.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// Attributes of a type: SmallTag is the count and Extra the first row.
	/// </summary>
	internal static void Emit( CodeWriter writer, TableBuilder.MethodEntry owner, DefinitionStyle style )
	{
		for( int n = 0; n < owner.SmallTag; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[owner.Extra + n] as CustomAttributeTable.ResourceEntry;
			writer.NewLine();
			writer.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( writer, attribute );
			writer.Write( SyntaxTokens.BracketClose );
		}
	}

}
