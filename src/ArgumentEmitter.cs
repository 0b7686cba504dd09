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
			CustomAttributeTable.CustomAttribute attribute = ResourceTable.NamesTable.entries[y.Length + n] as CustomAttributeTable.CustomAttribute;
			x.NewLine();
			x.Write( SyntaxTokens.SyntaxToken08 );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.SyntaxToken09 );
		}
	}

	/// <summary>
	/// All the attributes share one bracket pair, separated by commas, followed by NoneValue;
	/// brackets are written even when the count is zero.
	/// </summary>
	internal static void Emit( CodeWriter x, FlagRecordCollection.FlagRecord y, DefinitionStyle style )
	{
		x.Write( SyntaxTokens.SyntaxToken08 );
		for( int n = 0; n < y.Priority; n++ )
		{
			CustomAttributeTable.CustomAttribute attribute = ResourceTable.NamesTable.entries[y.Tag + n] as CustomAttributeTable.CustomAttribute;
			if( n > 0 )
			{
				x.Write( SyntaxTokens.SyntaxToken15 );
			}
			TypeNameWriter.WriteAttribute( x, attribute );
		}
		x.Write( SyntaxTokens.SyntaxToken09 );
		x.Write( KnownNames.NoneValue );
	}

	/// <summary>
	/// Uses AttributeCount rows starting at AttributeStart.
	/// </summary>
	internal static void Emit( CodeWriter x, Layout.Member y, DefinitionStyle style )
	{
		for( int n = 0; n < y.AttributeCount; n++ )
		{
			CustomAttributeTable.CustomAttribute attribute = ResourceTable.NamesTable.entries[y.AttributeStart + n] as CustomAttributeTable.CustomAttribute;
			x.NewLine();
			x.Write( SyntaxTokens.SyntaxToken08 );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.SyntaxToken09 );
		}
	}

	/// <summary>
	/// Here Offset is the count and Token the first row.
	/// </summary>
	internal static void Emit( CodeWriter x, PooledNameSymbol y, DefinitionStyle style )
	{
		for( int n = 0; n < y.Offset; n++ )
		{
			CustomAttributeTable.CustomAttribute attribute = ResourceTable.NamesTable.entries[y.Token + n] as CustomAttributeTable.CustomAttribute;
			x.NewLine();
			x.Write( SyntaxTokens.SyntaxToken08 );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.SyntaxToken09 );
		}
	}

	/// <summary>
	/// Code is the count and AttributeStart the first row.
	/// </summary>
	internal static void Emit( CodeWriter x, SavedItem y, DefinitionStyle style )
	{
		for( int n = 0; n < y.Code; n++ )
		{
			CustomAttributeTable.CustomAttribute attribute = ResourceTable.NamesTable.entries[y.AttributeStart + n] as CustomAttributeTable.CustomAttribute;
			x.NewLine();
			x.Write( SyntaxTokens.SyntaxToken08 );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.SyntaxToken09 );
		}
	}

	/// <summary>
	/// SortOrder is the count and Size the first row.
	/// </summary>
	internal static void Emit( CodeWriter x, ValueItem y, DefinitionStyle style )
	{
		for( int n = 0; n < y.SortOrder; n++ )
		{
			CustomAttributeTable.CustomAttribute attribute = ResourceTable.NamesTable.entries[y.Size + n] as CustomAttributeTable.CustomAttribute;
			x.NewLine();
			x.Write( SyntaxTokens.SyntaxToken08 );
			TypeNameWriter.WriteAttribute( x, attribute );
			x.Write( SyntaxTokens.SyntaxToken09 );
		}
	}

}
