internal class IntTable : RecordBase
{
	private bool smallIndex;

	internal IntTable(ModuleContext context)
		: base(context)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.FieldPtr;
		}
	}

	/// <summary>
	/// The index width is chosen once per read, and every entry uses it.
	/// </summary>
	internal override void ReadEntries(ByteReader reader)
	{
		bool small = Options.FieldReader.FitsIn16Bits();

		for (int i = 0; i < Count; i++)
		{
			IntItem row = new IntItem();
			row.Field = reader.ReadCount(small);
			Entries.Add(row);
		}
	}

	/// <summary>
	/// Caches the width and sizes the entry by the same test ReadEntries uses.
	/// </summary>
	internal override void ComputeSize()
	{
		smallIndex = Options.FieldReader.FitsIn16Bits();
		ComputedSize = GetIndexSize(smallIndex);
	}

	internal class IntItem
	{
		internal int Field;
	}
}
