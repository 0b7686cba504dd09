/*
 * Reads rows holding a single event index, narrow when the event table fits in 16 bits;
 * ComputeSize stores that choice and makes the row size one index.
 */
using System;

class IntegerListSerializer : RecordBase
{
	bool narrowIndex;

	internal IntegerListSerializer( ModuleContext context ) : base( context ) { }

	internal override BlockKind RecordType { get { return BlockKind.EventPtr; } }

	internal override void ReadEntries( ByteReader reader )
	{
		bool narrow = Options.Events.FitsIn16Bits();
		for( int n = 0; n < Count; n++ )
		{
			var row = new IntegerEntry();
			row.Event = reader.ReadCount( narrow );
			Entries.Add( row );
		}
	}

	internal override void ComputeSize()
	{
		narrowIndex = Options.Events.FitsIn16Bits();
		ComputedSize = GetIndexSize( narrowIndex );
	}

	internal class IntegerEntry
	{
		internal int Event;
	}
}
