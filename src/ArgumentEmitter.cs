/// <summary>
/// Writes bracketed attribute lists taken from a run of consecutive custom-attribute rows.
/// </summary>
class ArgumentEmitter
{
	/// <summary>
	/// Here Group is the count and Length the first row; each attribute goes on its own line in its
	/// own brackets.
	/// </summary>
	internal static void Emit( CodeWriter x, EntryTable.EntryRecord y, DefinitionStyle style )
	{
		for( int n = 0; n < y.Group; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.Length + n] as CustomAttributeTable.ResourceEntry;
			x.NewLine();
			x.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// All the attributes share one bracket pair, separated by commas, followed by NoneValue;
	/// brackets are written even when the count is zero.
	/// </summary>
	internal static void Emit( CodeWriter x, FlagRecordCollection.FlagRecord y, DefinitionStyle style )
	{
		x.Write( SyntaxTokens.BracketOpen );
		for( int n = 0; n < y.Priority; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.Tag + n] as CustomAttributeTable.ResourceEntry;
			if( n > 0 )
			{
				x.Write( SyntaxTokens.ListSeparatorTrailingSpace );
			}
			TypeNameWriter.WriteAttribute( x, attribute );
		}
		x.Write( SyntaxTokens.BracketClose );
		x.Write( KnownNames.NoneValue );
	}

	/// <summary>
	/// Uses AttributeCount rows starting at AttributeStart.
	/// </summary>
	internal static void Emit( CodeWriter x, Layout.FieldRow y, DefinitionStyle style )
	{
		for( int n = 0; n < y.AttributeCount; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.AttributeStart + n] as CustomAttributeTable.ResourceEntry;
			x.NewLine();
			x.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// Here Offset is the count and Token the first row.
	/// </summary>
	internal static void Emit( CodeWriter x, PooledNameSymbol y, DefinitionStyle style )
	{
		for( int n = 0; n < y.Offset; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.Token + n] as CustomAttributeTable.ResourceEntry;
			x.NewLine();
			x.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// Code is the count and Extra the first row (saved right after Code).
	/// </summary>
	internal static void Emit( CodeWriter x, SavedItem y, DefinitionStyle style )
	{
		for( int n = 0; n < y.Code; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.Extra + n] as CustomAttributeTable.ResourceEntry;
			x.NewLine();
			x.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// SortOrder is the count and Size the first row.
	/// </summary>
	internal static void Emit( CodeWriter x, ValueItem y, DefinitionStyle style )
	{
		for( int n = 0; n < y.SortOrder; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.Size + n] as CustomAttributeTable.ResourceEntry;
			x.NewLine();
			x.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.BracketClose );
		}
	}

	/// <summary>
	/// Attributes of a type: SmallTag is the count and Extra the first row.
	/// </summary>
	internal static void Emit( CodeWriter x, TableBuilder.MethodEntry y, DefinitionStyle style )
	{
		for( int n = 0; n < y.SmallTag; n++ )
		{
			CustomAttributeTable.ResourceEntry attribute = ResourceTable.NamesTable.entries[y.Extra + n] as CustomAttributeTable.ResourceEntry;
			x.NewLine();
			x.Write( SyntaxTokens.BracketOpen );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.BracketClose );
		}
	}

}
