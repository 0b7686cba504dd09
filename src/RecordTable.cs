/*
 * Reads ClassLayout rows and computes their size.
 */
using System;
/// <summary>
/// Class layout rows: a 16-bit PackingSize, a 32-bit ClassSize and a TypeDef index (Parent).
/// </summary>
internal class RecordTable : RecordBase
{
	private bool smallIndex;
	internal RecordTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.ClassLayout;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		// Parent is narrow when the TypeDef table fits in 16 bits. ComputeSize repeats the test,
		// so the row size matches what is read.
		bool small = base.Options.TypeDefTable.FitsIn16Bits();
		for (int i = 0; i < base.Count; i++)
		{
			RecordTable.RecordEntry entry = new RecordTable.RecordEntry();
			entry.PackingSize = reader.ReadInt16();
			entry.ClassSize = reader.ReadInt32();
			entry.Parent = reader.ReadCount(small);
			base.Entries.Add(entry);
		}
	}
	internal override void ComputeSize()
	{
		this.smallIndex = base.Options.TypeDefTable.FitsIn16Bits();
		// The 6 counts the 2-byte PackingSize and the 4-byte ClassSize; the width of the Parent
		// index is added to it.
		base.ComputedSize = 6 + this.GetIndexSize(this.smallIndex);
	}
	internal class RecordEntry
	{
		internal short PackingSize;
		internal int ClassSize;
		internal int Parent;
	}
}
