/// <summary>
/// Reads rows of a metadata table whose index columns widen to four bytes when the matching heap is
/// flagged large.
/// </summary>
internal class ModuleTable : RecordBase
{
	internal ModuleTable(ModuleContext x) : base(x)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.Module;
		}
	}

	internal override void ReadEntries(ByteReader x)
	{
		bool flag = Options.HeaderInfo._3();
		bool flag2 = Options.HeaderInfo._4();
		// Each row is a two-byte field followed by four heap indexes, read in this fixed column
		// order.
		for (int i = 0; i < Count; i++)
		{
			ModuleTable.ModuleRow row = new ModuleTable.ModuleRow();
			row.Kind = x.ReadInt16();
			row.Reference = x.ReadCount(flag);
			row.Index2 = x.ReadCount(flag2);
			row.Index3 = x.ReadCount(flag2);
			row.Index4 = x.ReadCount(flag2);
			Entries.Add(row);
		}
	}

	internal override void ComputeSize()
	{
		// Row width: two bytes plus one index and three more of a second kind.
		ComputedSize = 2 + GetIndexSize(UseLongOffset) + GetIndexSize(UseLongRef) * 3;
	}

	internal class ModuleRow
	{
		internal short Kind;

		internal int Reference;

		internal int Index2;

		internal int Index3;

		internal int Index4;
	}
}
