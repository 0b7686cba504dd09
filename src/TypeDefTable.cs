/// <summary>
/// Reads table rows with four 16-bit parts, flags, and four heap indexes.
/// </summary>
internal class TypeDefTable : RecordBase
{
	internal TypeDefTable(ModuleContext x) : base(x)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.AssemblyRef;
		}
	}

	internal override void ReadEntries(ByteReader x)
	{
		bool flag = Options.HeaderInfo._3();
		// Index1 and Index4 use the blob width, Index2 and Index3 the string width.
		bool flag2 = Options.HeaderInfo._5();
		for (int i = 0; i < Count; i++)
		{
			TypeDefTable.TypeDefRow row = new TypeDefTable.TypeDefRow();
			row.Value1 = x.ReadInt16();
			row.Value2 = x.ReadInt16();
			row.Value3 = x.ReadInt16();
			row.Value4 = x.ReadInt16();
			row.Token = x.ReadUInt32();
			row.Index1 = x.ReadCount(flag2);
			row.Index2 = x.ReadCount(flag);
			row.Index3 = x.ReadCount(flag);
			row.Index4 = x.ReadCount(flag2);
			Entries.Add(row);
		}
	}

	internal override void ComputeSize()
	{
		// Row width: four shorts plus a uint make the fixed 12 bytes, then two indexes of each
		// kind.
		ComputedSize = 12 + GetIndexSize(UseLongSize) * 2 + GetIndexSize(UseLongOffset) * 2;
	}

	/// <summary>
	/// Fills project reference info straight from the table offset, keeping only the version, flags
	/// and name index.
	/// </summary>
	internal void ReadEntries(ProjectData x, ByteReader y)
	{
		y.SetPosition(Offset);
		for (int i = 0; i < Count; i++)
		{
			ProjectData.ReferenceInfo info = new ProjectData.ReferenceInfo();
			info.Row = y.ReadInt16();
			info.Column = y.ReadInt16();
			info.Width = y.ReadInt16();
			info.Height = y.ReadInt16();
			info.Offset = y.ReadUInt32();
			// Unneeded columns are still read so the reader stays aligned on the next row.
			y.ReadCount(UseLongSize);
			info.Id = y.ReadCount(UseLongOffset);
			y.ReadCount(UseLongOffset);
			y.ReadCount(UseLongSize);
			x.entries.Add(info);
		}
	}

	internal class TypeDefRow
	{
		internal short Value1;

		internal short Value2;

		internal short Value3;

		internal short Value4;

		internal uint Token;

		internal int Index1;

		internal int Index2;

		internal int Index3;

		internal int Index4;
	}
}
