/// <summary>
/// Table of raw byte records, each prefixed by a 16-bit length rather than the 32-bit one
/// BinaryBlobCollection uses. As there, entries[0] is skipped on write, the written count is Count
/// - 1, and ReadTable appends its rows after the existing entries.
/// </summary>
internal class ByteRecordStore : ResourceTable
{
	internal ByteRecordStore(RecordContext context) : base(context)
	{
	}
	internal override void WriteTable(Writer writer)
	{
		writer.Write(this.entries.Count - 1);
		for (int i = 1; i < this.entries.Count; i++)
		{
			ByteRecordStore.ByteRecord record = this.entries[i] as ByteRecordStore.ByteRecord;
			writer.Write((ushort)record.Bytes.Length);
			writer.Write(record.Bytes);
		}
	}
	internal override void ReadTable(InputStream reader)
	{
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			ByteRecordStore.ByteRecord record = new ByteRecordStore.ByteRecord();
			int length = reader.ReadUInt16();
			record.Bytes = reader.ReadBytes(length);
			this.entries.Add(record);
		}
	}
	internal class ByteRecord
	{
		internal byte[] Bytes;
	}
}
