internal class TypedList : RecordBase
{
	internal TypedList(ModuleContext x)
		: base(x)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.ILDASM_CustomAttribute_Block;
		}
	}

	/// <summary>
	/// Reads Count fixed 4-byte values, matching ComputedSize of 4.
	/// </summary>
	internal override void ReadEntries(ByteReader x)
	{
		for (int i = 0; i < Count; i++)
		{
			ValueItem a = new ValueItem();
			a.Value = x.ReadUInt32();
			Entries.Add(a);
		}
	}

	internal override void ComputeSize()
	{
		ComputedSize = 4;
	}

	internal class ValueItem
	{
		internal uint Value;
	}
}
