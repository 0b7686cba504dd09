using System.IO;
/// <summary>
/// File rows: key, length, two indexes and a kind, in that order.
/// </summary>
internal class RangeTable : RecordBase
{
	internal RangeTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind Code
	{
		get
		{
			return BlockKind.File;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		bool small = base.Options.adb.FitsIn15Bits();
		// The result of this call is not used.
		base.Options.adb.FitsIn13Bits();
		for (int i = 0; i < base.Count; i++)
		{
			RangeTable.RangeEntry entry = new RangeTable.RangeEntry();
			entry.Key = reader.ReadUInt32();
			entry.Length = reader.ReadInt32();
			entry.Offset = reader.ReadCount(small);
			entry.Size = reader.ReadCount(small);
			entry.Kind = reader.ReadInt16();
			base.Entries.Add(entry);
		}
	}
	internal override void ComputeSize()
	{
		// 10 bytes fixed (4 + 4 + 2) plus two indexes; with 2-byte indexes that gives 14.
		base.ComputedSize = 10 + 2 * this.GetIndexSize(base.UseLongOffset);
	}
	internal class RangeEntry
	{
		internal uint Key;
		internal int Length;
		internal int Offset;
		internal int Size;
		internal short Kind;
	}
}
