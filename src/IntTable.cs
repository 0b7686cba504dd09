internal class IntTable : RecordBase
{
	private bool wideIndex;

	internal IntTable(ModuleContext x)
		: base(x)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.ILDASM_FieldPtr_Block;
		}
	}

	/// <summary>
	/// The index width is chosen once per read, and every entry uses it.
	/// </summary>
	internal override void ReadEntries(ByteReader x)
	{
		bool wide = Options.Section5Reader.FitsIn16Bits();

		for (int i = 0; i < Count; i++)
		{
			IntItem a = new IntItem();
			a.Value = x.ReadCount(wide);
			Entries.Add(a);
		}
	}

	/// <summary>
	/// Caches the width and sizes the entry by the same switch ReadEntries uses.
	/// </summary>
	internal override void ComputeSize()
	{
		wideIndex = Options.Section5Reader.FitsIn16Bits();
		ComputedSize = GetIndexSize(wideIndex);
	}

	internal class IntItem
	{
		internal int Value;
	}
}
