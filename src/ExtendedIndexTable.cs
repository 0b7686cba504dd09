/*
 * Reads PropertyPtr rows, each holding one index into the Property table.
 */
using System;
internal class ExtendedIndexTable : RecordBase
{
	private bool smallIndex;
	internal ExtendedIndexTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.PropertyPtr;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		// The index is narrow when the Property table fits in 16 bits. ComputeSize makes the same
		// test, so the row size matches what ReadEntries consumes.
		bool small = base.Options.PropertyTable.FitsIn16Bits();
		for (int i = 0; i < base.Count; i++)
		{
			ExtendedIndexTable.ExtendedIndexEntry entry = new ExtendedIndexTable.ExtendedIndexEntry();
			entry.Property = reader.ReadCount(small);
			base.Entries.Add(entry);
		}
	}
	internal override void ComputeSize()
	{
		this.smallIndex = base.Options.PropertyTable.FitsIn16Bits();
		base.ComputedSize = this.GetIndexSize(this.smallIndex);
	}
	internal class ExtendedIndexEntry
	{
		internal int Property;
	}
}
