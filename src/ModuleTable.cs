/// <summary>
/// Reads the module table rows: a two-byte generation, a name index sized by the string heap width,
/// and three indexes sized by the GUID heap width. ComputeSize gives the row width as 2 plus one
/// UseLongOffset index and three UseLongRef indexes.
/// </summary>
internal class ModuleTable : RecordBase
{
	internal ModuleTable(ModuleContext context) : base(context)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.Module;
		}
	}

	internal override void ReadEntries(ByteReader reader)
	{
		bool smallStrings = Options.HeaderInfo.SmallStringIndexes();
		bool smallGuids = Options.HeaderInfo.SmallGuidIndexes();
		for (int i = 0; i < Count; i++)
		{
			ModuleTable.ModuleRow row = new ModuleTable.ModuleRow();
			row.Generation = reader.ReadInt16();
			row.NameIndex = reader.ReadCount(smallStrings);
			row.Mvid = reader.ReadCount(smallGuids);
			row.EncId = reader.ReadCount(smallGuids);
			row.EncBaseId = reader.ReadCount(smallGuids);
			Entries.Add(row);
		}
	}

	internal override void ComputeSize()
	{
		ComputedSize = 2 + GetIndexSize(UseLongOffset) + GetIndexSize(UseLongRef) * 3;
	}

	internal class ModuleRow
	{
		internal short Generation;

		internal int NameIndex;

		internal int Mvid;

		internal int EncId;

		internal int EncBaseId;
	}
}
