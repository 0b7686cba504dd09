/*
 * Reads ParamPtr rows, each holding one index into the Param table. The index is narrow when the
 * Param table fits in 16 bits.
 */
using System;
internal class IndexEntryTable : RecordBase
{
	private bool smallIndex;
	internal IndexEntryTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.ParamPtr;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		bool small = base.Options.ParamTable.FitsIn16Bits();
		for (int i = 0; i < base.Count; i++)
		{
			IndexEntryTable.IndexEntry entry = new IndexEntryTable.IndexEntry();
			entry.Param = reader.ReadCount(small);
			base.Entries.Add(entry);
		}
	}
	internal override void ComputeSize()
	{
		// The same test is cached in smallIndex. The row is just that index, so its size must
		// agree with what ReadEntries reads.
		this.smallIndex = base.Options.ParamTable.FitsIn16Bits();
		base.ComputedSize = this.GetIndexSize(this.smallIndex);
	}
	internal class IndexEntry
	{
		internal int Param;
	}
}
