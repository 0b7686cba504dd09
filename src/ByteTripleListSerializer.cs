/*
 * Reads rows of three indexes from a metadata table stream: a coded scope reference, a name index
 * and a namespace index. ReadEntries decodes every row into its own entry list. ReadInto seeks to
 * the table's Offset and fills a TypeRefTable using the scope width that ComputeSize stored, so
 * ComputeSize must run before ReadInto. The low two bits of the scope value choose the scope's
 * table and the remaining bits give its row.
 */
using System;

class ByteTripleListSerializer : RecordBase
{
	bool narrowScope;
	
	internal ByteTripleListSerializer( ModuleContext context ) : base( context ) { }

	internal override BlockKind RecordType { get { return BlockKind.TypeRef; } }

	internal override void ReadEntries( ByteReader reader )
	{
		bool narrowName = Options.HeaderInfo.SmallStringIndexes();
		// Two bits of a two-byte scope value go to the tag, so the narrow form is usable only when
		// all four candidate tables fit in 14 bits.
		bool smallScope = Options.Modules.FitsIn14Bits() && Options.ModuleRefTable.FitsIn14Bits() && Options.AssemblyRefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits();
		for( int n = 0; n < Count; n++ )
		{
			var entry = new ByteTripleEntry();
			int coded = reader.ReadCount( smallScope );
			// For example, coded 0x0E gives tag 2, an AssemblyRef scope, and row 0x0E >> 2 = 3.
			int tag = coded & 3;
			switch( tag )
			{
				case 0:
					entry.ScopeTable = (int)BlockKind.Module;
					break;
				case 1:
					entry.ScopeTable = (int)BlockKind.ModuleRef;
					break;
				case 2:
					entry.ScopeTable = (int)BlockKind.AssemblyRef;
					break;
				case 3:
					entry.ScopeTable = (int)BlockKind.TypeRef;
					break;
				default:
					entry.ScopeTable = (int)BlockKind.Invalid;
					break;
			}
			entry.ScopeIndex = coded >> 2;

			entry.NameIndex = reader.ReadCount( narrowName );
			entry.NamespaceIndex = reader.ReadCount( narrowName );				
			Entries.Add( entry );
		}
	}

	internal override void ComputeSize()
	{
		narrowScope = Options.Modules.FitsIn14Bits() && Options.ModuleRefTable.FitsIn14Bits() && Options.AssemblyRefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits();
		// Row size is one scope index plus two name indexes.
		ComputedSize = GetIndexSize( narrowScope ) + GetIndexSize( UseLongOffset ) * 2;
	}

	internal void ReadInto( TypeRefTable table, ByteReader reader )
	{
		reader.SetPosition( Offset );
		for( int n = 0; n < Count; n++ )
		{
			var row = new TypeRefTable.TypeRefRow();
			int coded = reader.ReadCount( narrowScope );
			int tag = coded & 3;
			switch( tag )
			{
				case 0:
					row.ScopeTable = (int)BlockKind.Module;
					break;
				case 1:
					row.ScopeTable = (int)BlockKind.ModuleRef;
					break;
				case 2:
					row.ScopeTable = (int)BlockKind.AssemblyRef;
					break;
				case 3:
					row.ScopeTable = (int)BlockKind.TypeRef;
					break;
				default:
					row.ScopeTable = (int)BlockKind.Invalid;
					break;
			}
			row.ScopeIndex = coded >> 2;
			row.NameIndex = reader.ReadCount( UseLongOffset );
			row.NamespaceIndex = reader.ReadCount( UseLongOffset );
			table.entries.Add( row );
		}
	}

	internal class ByteTripleEntry
	{
		internal int ScopeTable;
		internal int ScopeIndex;
		internal int NameIndex;
		internal int NamespaceIndex;
	}

}
