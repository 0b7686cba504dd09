using System.IO;
/// <summary>
/// ExportedType rows: flags, type id, name and namespace indexes and the implementation, in that
/// order.
/// </summary>
internal class ExportedTypeTable : RecordBase
{
	internal ExportedTypeTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.ExportedType;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		// The two names are string heap indexes, as ComputeSize counts them.
		bool small = base.Options.HeaderInfo.SmallStringIndexes();
		// The result of this call is not used.
		base.Options.HeaderInfo.SmallBlobIndexes();
		for (int i = 0; i < base.Count; i++)
		{
			ExportedTypeTable.RangeEntry entry = new ExportedTypeTable.RangeEntry();
			entry.Flags = reader.ReadUInt32();
			entry.TypeDefId = reader.ReadInt32();
			entry.TypeNameIndex = reader.ReadCount(small);
			entry.TypeNamespaceIndex = reader.ReadCount(small);
			entry.Implementation = reader.ReadInt16();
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
		internal uint Flags;
		internal int TypeDefId;
		internal int TypeNameIndex;
		internal int TypeNamespaceIndex;
		internal short Implementation;
	}
}
