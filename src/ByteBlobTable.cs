/// <summary>
/// Row 0 is kept as a placeholder: WriteTable skips it and writes the count without it.
/// </summary>
class ByteBlobTable : ResourceTable
{
	internal ByteBlobTable( RecordContext context ) : base( context ) { }

	internal int Add( byte[] y )
	{
		var entry = new ByteBlobTable.ByteBlobEntry();
		entry.Data = y;
		entries.Add( entry );
		return entries.Count - 1;
	}

	internal override void WriteTable( Writer x )
	{
		// ReadTable adds no placeholder, so the caller must put entry 0 in first for indexes to
		// line up.
		x.Write( entries.Count - 1 );
		for( int n = 1; n < entries.Count; n++ )
		{
			ByteBlobTable.ByteBlobEntry entry = entries[n] as ByteBlobTable.ByteBlobEntry;
			// Lengths are written as ushort; from 65535 up, 0xFFFF is followed by the length as an int.
			x.Write( ( ushort ) System.Math.Min( entry.Data.Length, 0xFFFF ) );
			if( entry.Data.Length >= 0xFFFF )
				x.Write( entry.Data.Length );
			x.Write( entry.Data );
		}
	}

	internal override void ReadTable( InputStream x )
	{
		int count = x.ReadInt32();
		for( int n = 0; n < count; n++ )
		{
			var entry = new ByteBlobTable.ByteBlobEntry();
			int length = x.ReadUInt16();
			if( length == 0xFFFF )
				length = x.ReadInt32();
			entry.Data = x.ReadBytes( length );
			entries.Add( entry );
		}
	}

	internal class ByteBlobEntry
	{
		internal byte[] Data;
	}
}
