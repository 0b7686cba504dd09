internal partial class TableSerializer : ResourceTable
{
	internal TableSerializer(RecordContext context) : base(context) { }

	internal override void WriteTable(Writer _writer)
	{
		// Row 0 is not written, so the count is entries minus one. ReadTable appends, so indexes
		// only match if slot 0 already exists.
		_writer.Write(entries.Count - 1);

		for (int index = 1; index < entries.Count; index++)
		{
			Row row = entries[index] as Row;

			_writer.Write(row._1);

			_writer.Write(row.xr);

			_writer.Write(row.Offset);
		}
	}

	internal override void ReadTable(InputStream _reader)
	{
		for (int count = _reader.ReadInt32(), index = 0; index < count; index++)
		{
			Row row = new Row();

			row._1 = _reader.ReadByte();

			row.xr = _reader.ReadByte();

			row.Offset = _reader.ReadInt32();

			entries.Add(row);
		}
	}

	internal partial class Row
	{
		internal byte _1;
		internal byte xr;
		internal int Offset;
	}
}
