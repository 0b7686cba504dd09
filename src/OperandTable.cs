/// <summary>
/// Member reference rows: a parent index with a 3-bit tag, then two heap indexes.
/// </summary>
internal class OperandTable : RecordBase
{
	private bool smallParent;
	internal OperandTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind Code
	{
		get
		{
			return BlockKind.MemberRef;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		// The parent index is two bytes only when all five candidate tables fit in 13 bits,
		// leaving 3 bits for the tag.
		bool smallParentIndex = base.Options.abn.FitsIn13Bits() && base.Options.abm.FitsIn13Bits() && base.Options.abr.FitsIn13Bits() && base.Options.acm.FitsIn13Bits() && base.Options.acl.FitsIn13Bits();
		bool smallFirst = base.Options.adb.FitsIn15Bits();
		bool smallSecond = base.Options.adb.FitsIn13Bits();
		for (int i = 0; i < base.Count; i++)
		{
			OperandTable.OperandEntry entry = new OperandTable.OperandEntry();
			int value = reader.ReadCount(smallParentIndex);
			// The low 3 bits pick the table, and tags 5 to 7 map to 255; the remaining bits are
			// the row, so value 0x1A gives tag 2, table 26, row 3.
			int tag = value & 7;
			int kind = tag;
			switch (kind)
			{
			case 0:
				entry.Table = 2;
				break;
			case 1:
				entry.Table = 1;
				break;
			case 2:
				entry.Table = 26;
				break;
			case 3:
				entry.Table = 6;
				break;
			case 4:
				entry.Table = 27;
				break;
			default:
				entry.Table = 255;
				break;
			}
			entry.Tag = (int)((uint)value >> 3);
			entry.First = reader.ReadCount(smallFirst);
			entry.Second = reader.ReadCount(smallSecond);
			base.Entries.Add(entry);
		}
	}
	internal override void ComputeSize()
	{
		this.smallParent = base.Options.abn.FitsIn13Bits() && base.Options.abm.FitsIn13Bits() && base.Options.abr.FitsIn13Bits() && base.Options.acm.FitsIn13Bits() && base.Options.acl.FitsIn13Bits();
		// The size computation uses base widths for the two heap indexes, which may differ from
		// those ReadEntries picks.
		base.ComputedSize = this.GetIndexSize(this.smallParent) + this.GetIndexSize(base.UseLongOffset) + this.GetIndexSize(base.UseLongSize);
	}
	internal class OperandEntry
	{
		internal int Table;
		internal int Tag;
		internal int First;
		internal int Second;
	}
}
