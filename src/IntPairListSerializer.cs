/*
 * Reads rows of a type index followed by the start of its event list. Each index is narrow when
 * its own table fits in 16 bits, so one can be narrow while the other is wide. ComputeSize records
 * both widths and sums them into the row size.
 */
using System;

class IntPairListSerializer : RecordBase
{
	bool narrowParent;
	bool narrowEvents;
	
	internal IntPairListSerializer( ModuleContext context ) : base( context ) { }

	internal override BlockKind RecordType { get { return BlockKind.EventMap; } }

	internal override void ReadEntries( ByteReader reader )
	{
		bool parentSmall = Options.TypeDefTable.FitsIn16Bits();
		bool eventsSmall = Options.Events.FitsIn16Bits();
		for( int n = 0; n < Count; n++ )
		{
			var pair = new IntPair();
			pair.Parent = reader.ReadCount( parentSmall );
			pair.EventList = reader.ReadCount( eventsSmall );
			Entries.Add( pair );
		}
	}

	internal override void ComputeSize()
	{
		narrowParent = Options.TypeDefTable.FitsIn16Bits();
		narrowEvents = Options.Events.FitsIn16Bits();
		ComputedSize = GetIndexSize( narrowParent ) + GetIndexSize( narrowEvents );
	}

	internal class IntPair
	{
		internal int Parent;
		internal int EventList;
	}

}
