/// <summary>
/// Table of id-tagged byte blobs. WriteTable writes Count - 1 as the count and starts at entry 1,
/// so entries[0] is never written. Each row is a 32-bit Id, a 32-bit length and the bytes, and a
/// null Data goes out as length 0 with no bytes. ReadTable appends the rows it reads after whatever
/// entries already holds.
/// </summary>
internal class BinaryBlobCollection : ResourceTable
{
	internal BinaryBlobCollection(RecordContext context) : base(context)
	{
	}
	internal override void WriteTable(Writer writer)
	{
		writer.Write(this.entries.Count - 1);
		for (int i = 1; i < this.entries.Count; i++)
		{
			BinaryBlobCollection.BlobEntry entry = this.entries[i] as BinaryBlobCollection.BlobEntry;
			writer.Write(entry.Id);
			if (entry.Data != null)
			{
				writer.Write(entry.Data.Length);
				writer.Write(entry.Data);
			}
			else
			{
				writer.Write(0);
			}
		}
	}
	internal override void ReadTable(InputStream reader)
	{
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			BinaryBlobCollection.BlobEntry entry = new BinaryBlobCollection.BlobEntry();
			entry.Id = reader.ReadInt32();
			int length = reader.ReadInt32();
			entry.Data = reader.ReadBytes(length);
			this.entries.Add(entry);
		}
	}
	internal class BlobEntry : RecordItem
	{
		internal int Id;
		internal byte[] Data;
	}
}
