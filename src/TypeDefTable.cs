/// <summary>
/// Reads rows of four 16-bit version parts, 32-bit flags and four heap indexes, and reports
/// BlockKind.AssemblyRef as its record type. ReadEntries sizes the first and last index by the blob
/// heap width and the middle two by the string heap width, and keeps all four. ReadInto seeks to
/// Offset itself and reads the same layout into ProjectData.ReferenceInfo records. It uses
/// UseLongSize for the first and last index and UseLongOffset for the middle two, and keeps only
/// the version parts, the flags and the name index. ComputeSize gives the row width as 12 bytes of
/// fixed fields plus two indexes of each of those two widths.
/// </summary>
internal class TypeDefTable : RecordBase
{
	internal TypeDefTable(ModuleContext context) : base(context)
	{
	}

	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.AssemblyRef;
		}
	}

	internal override void ReadEntries(ByteReader reader)
	{
		bool smallStrings = Options.HeaderInfo.SmallStringIndexes();
		// PublicKeyOrTokenIndex and HashValueIndex use the blob width, NameIndex and CultureIndex the
		// string width.
		bool smallBlobs = Options.HeaderInfo.SmallBlobIndexes();
		for (int i = 0; i < Count; i++)
		{
			TypeDefTable.TypeDefRow row = new TypeDefTable.TypeDefRow();
			row.MajorVersion = reader.ReadInt16();
			row.MinorVersion = reader.ReadInt16();
			row.BuildNumber = reader.ReadInt16();
			row.RevisionNumber = reader.ReadInt16();
			row.Flags = reader.ReadUInt32();
			row.PublicKeyOrTokenIndex = reader.ReadCount(smallBlobs);
			row.NameIndex = reader.ReadCount(smallStrings);
			row.CultureIndex = reader.ReadCount(smallStrings);
			row.HashValueIndex = reader.ReadCount(smallBlobs);
			Entries.Add(row);
		}
	}

	internal override void ComputeSize()
	{
		ComputedSize = 12 + GetIndexSize(UseLongSize) * 2 + GetIndexSize(UseLongOffset) * 2;
	}

	internal void ReadInto(ProjectData references, ByteReader reader)
	{
		reader.SetPosition(Offset);
		for (int i = 0; i < Count; i++)
		{
			ProjectData.ReferenceInfo info = new ProjectData.ReferenceInfo();
			info.MajorVersion = reader.ReadInt16();
			info.MinorVersion = reader.ReadInt16();
			info.BuildNumber = reader.ReadInt16();
			info.RevisionNumber = reader.ReadInt16();
			info.Flags = reader.ReadUInt32();
			reader.ReadCount(UseLongSize);
			info.NameIndex = reader.ReadCount(UseLongOffset);
			reader.ReadCount(UseLongOffset);
			reader.ReadCount(UseLongSize);
			references.entries.Add(info);
		}
	}

	internal class TypeDefRow
	{
		internal short MajorVersion;

		internal short MinorVersion;

		internal short BuildNumber;

		internal short RevisionNumber;

		internal uint Flags;

		internal int PublicKeyOrTokenIndex;

		internal int NameIndex;

		internal int CultureIndex;

		internal int HashValueIndex;
	}
}
