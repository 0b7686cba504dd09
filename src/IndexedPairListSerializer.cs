/*
 * Reads rows pairing a four-byte RVA with a field index, whose width depends on whether the field
 * table fits in 16 bits; ComputeSize stores that width and the resulting row size.
 */
using System;
using System.Diagnostics.SymbolStore;

class IndexedPairListSerializer : RecordBase
{
	bool narrowField;
	
	internal IndexedPairListSerializer( ModuleContext context ) : base( context ) { }

	internal override BlockKind RecordType { get { return BlockKind.FieldRVA; } }

	internal override void ReadEntries( ByteReader reader )
	{
		bool fieldSmall = Options.FieldTable.FitsIn16Bits();
		for( int n = 0; n < Count; n++ )
		{
			var pair = new IndexedPair();
			// The RVA is a fixed four-byte value, read before the field index.
			pair.Rva = reader.ReadInt32();
			pair.Field = reader.ReadCount( fieldSmall );
			Entries.Add( pair );
		}
	}

	internal override void ComputeSize()
	{
		narrowField = Options.FieldTable.FitsIn16Bits();
		ComputedSize = 4 + GetIndexSize( narrowField );
	}

	internal class IndexedPair
	{
		internal int Rva;
		internal int Field;
	}
}
