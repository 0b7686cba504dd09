/// <summary>
/// Stores byte arrays as table entries addressed by their position, and saves or loads them as a
/// count followed by length-prefixed blobs; Add returns the new entry's index.
/// </summary>
class ByteBlobTable : ResourceTable
{
	internal ByteBlobTable( RecordContext context ) : base( context ) { }

	internal int Add( byte[] data )
	{
		var entry = new ByteBlobTable.ByteBlobEntry();
		entry.Data = data;
		entries.Add( entry );
		return entries.Count - 1;
	}

	internal override void WriteTable( Writer writer )
	{
		// Entry 0 is not saved: the count excludes it and the loop starts at 1.
		writer.Write( entries.Count - 1 );
		for( int n = 1; n < entries.Count; n++ )
		{
			ByteBlobTable.ByteBlobEntry entry = entries[n] as ByteBlobTable.ByteBlobEntry;
			// Lengths are written as ushort; from 65535 up, 0xFFFF is followed by the length as an int.
			writer.Write( ( ushort ) System.Math.Min( entry.Data.Length, 0xFFFF ) );
			if( entry.Data.Length >= 0xFFFF )
				writer.Write( entry.Data.Length );
			writer.Write( entry.Data );
		}
	}

	internal override void ReadTable( InputStream input )
	{
		int count = input.ReadInt32();
		for( int n = 0; n < count; n++ )
		{
			var entry = new ByteBlobTable.ByteBlobEntry();
			int length = input.ReadUInt16();
			// 0xFFFF marks a long length: 70000 bytes are read back as 0xFFFF then the int 70000,
			// while 300 bytes carry just 300.
			if( length == 0xFFFF )
				length = input.ReadInt32();
			entry.Data = input.ReadBytes( length );
			entries.Add( entry );
		}
	}

	internal class ByteBlobEntry
	{
		internal byte[] Data;
	}
}
