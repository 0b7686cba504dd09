/// <summary>
/// Reads an AssemblyProcessor block. Each of Count rows is a single 32-bit processor value, so
/// every row is sized at 4 bytes.
/// </summary>
internal class TypedList : RecordBase
{
	internal TypedList(ModuleContext context)
		: base(context)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.AssemblyProcessor;
		}
	}

	internal override void ReadEntries(ByteReader reader)
	{
		for (int i = 0; i < Count; i++)
		{
			ValueItem row = new ValueItem();
			row.Processor = reader.ReadUInt32();
			Entries.Add(row);
		}
	}

	internal override void ComputeSize()
	{
		ComputedSize = 4;
	}

	internal class ValueItem
	{
		internal uint Processor;
	}
}
