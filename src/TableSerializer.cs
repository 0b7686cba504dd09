internal partial class TableSerializer : ResourceTable
{
	internal TableSerializer(RecordContext context) : base(context) { }

	internal override void WriteTable(Writer writer)
	{
		// Entry 0 is skipped, so the count written is one less than entries.Count and the rows
		// start at index 1.
		writer.Write(entries.Count - 1);

		for (int index = 1; index < entries.Count; index++)
		{
			Row row = entries[index] as Row;

			writer.Write(row._1);

			writer.Write(row.xr);

			writer.Write(row.Offset);
		}
	}

	internal override void ReadTable(InputStream reader)
	{
		// Rows are appended after any entries already present, reading fields in the same order
		// WriteTable writes them.
		for (int count = reader.ReadInt32(), index = 0; index < count; index++)
		{
			Row row = new Row();

			row._1 = reader.ReadByte();

			row.xr = reader.ReadByte();

			row.Offset = reader.ReadInt32();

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
