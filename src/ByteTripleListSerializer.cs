using System;

/// <summary>
/// Reads rows of a coded scope index followed by two name-heap indexes.
/// </summary>
class ByteTripleListSerializer : RecordBase
{
	bool narrowScope;
	
	internal ByteTripleListSerializer( ModuleContext context ) : base( context ) { }

	internal override BlockKind RecordType { get { return BlockKind.TypeRef; } }

	internal override void ReadEntries( ByteReader x )
	{
		bool narrowName = Options.HeaderInfo._3();
		// The scope index is narrow only if every table it can point into fits in 14 bits, because
		// 2 of the 16 bits hold the tag.
		bool all = Options.Modules.FitsIn14Bits() && Options.ModuleRefTable.FitsIn14Bits() && Options.AssemblyRefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits();
		for( int n = 0; n < Count; n++ )
		{
			var entry = new ByteTripleEntry();
			int msgPos = x.ReadCount( all );
			// The low two bits pick the target table; a tag of 3 maps to 1.
			int tag = msgPos & 3;
			switch( tag )
			{
				case 0:
					entry.Scope = 0;
					break;
				case 1:
					entry.Scope = 26;
					break;
				case 2:
					entry.Scope = 35;
					break;
				case 3:
					entry.Scope = 1;
					break;
				default:
					entry.Scope = 255;
					break;
			}
			// The remaining bits are the row number, e.g. 0x0009 gives tag 1 and row 2.
			entry.Extra = msgPos >> 2;

			entry.First = x.ReadCount( narrowName );
			entry.Second = x.ReadCount( narrowName );				
			Entries.Add( entry );
		}
	}

	internal override void ComputeSize()
	{
		narrowScope = Options.Modules.FitsIn14Bits() && Options.ModuleRefTable.FitsIn14Bits() && Options.AssemblyRefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits();
		// Row size is one scope index plus two string offsets, e.g. 2 + 2 * 4 = 10 when strings
		// need long offsets.
		ComputedSize = GetIndexSize( narrowScope ) + GetIndexSize( UseLongOffset ) * 2;
	}

	/// <summary>
	/// Reads the rows again from the table start using the widths ComputeSize chose, so ComputeSize
	/// must run first.
	/// </summary>
	internal void ReadInto( TypeRefTable table, ByteReader x )
	{
		x.SetPosition( Offset );
		for( int n = 0; n < Count; n++ )
		{
			var row = new TypeRefTable.TypeRefRow();
			int msgPos = x.ReadCount( narrowScope );
			int tag = msgPos & 3;
			switch( tag )
			{
				case 0:
					row.ScopeTable = 0;
					break;
				case 1:
					row.ScopeTable = 26;
					break;
				case 2:
					row.ScopeTable = 35;
					break;
				case 3:
					row.ScopeTable = 1;
					break;
				default:
					row.ScopeTable = 255;
					break;
			}
			row.ScopeIndex = msgPos >> 2;
			row.NameIndex = x.ReadCount( UseLongOffset );
			row.NamespaceIndex = x.ReadCount( UseLongOffset );
			table.entries.Add( row );
		}
	}

	internal class ByteTripleEntry
	{
		internal int Scope;
		internal int Extra;
		internal int First;
		internal int Second;
	}

}
