/*
 * Table of fixed-layout records. UShortLiteral looks parameters up in ResourceTable.ParamsTable as
 * these records and uses Offset as a NamePool index for the parameter's name. WriteTable skips
 * entries[0] and writes Count - 1 as the count.
 */
using System;
internal class FlagRecordCollection : ResourceTable
{
	internal FlagRecordCollection(RecordContext context) : base(context)
	{
	}
	internal override void WriteTable(Writer writer)
	{
		writer.Write(this.entries.Count - 1);
		for (int i = 1; i < this.entries.Count; i++)
		{
			FlagRecordCollection.FlagRecord record = this.entries[i] as FlagRecordCollection.FlagRecord;
			// Fields go out as byte, int, byte, int, byte, short, int. ReadTable reads them in
			// exactly this order and width, so both lists must change together.
			writer.Write(record.Flags);
			writer.Write(record.Offset);
			// Category is stored in one byte, so only Token values that fit in a byte come back
			// unchanged.
			writer.Write((byte)record.Category);
			writer.Write(record.Length);
			writer.Write(record.Mode);
			writer.Write(record.Priority);
			writer.Write(record.Tag);
		}
	}
	internal override void ReadTable(InputStream reader)
	{
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			FlagRecordCollection.FlagRecord record = new FlagRecordCollection.FlagRecord();
			record.Flags = reader.ReadByte();
			record.Offset = reader.ReadInt32();
			record.Category = (Token)reader.ReadByte();
			record.Length = reader.ReadInt32();
			record.Mode = reader.ReadByte();
			record.Priority = reader.ReadInt16();
			record.Tag = reader.ReadInt32();
			this.entries.Add(record);
		}
	}
	internal class FlagRecord
	{
		internal byte Flags;
		internal int Offset;
		// The type: its kind, its row (Length) and its modifiers (Mode).
		internal Token Category;
		internal int Length;
		internal byte Mode;
		internal short Priority;
		internal int Tag;
		[System.Runtime.CompilerServices.SpecialName]
		internal bool HasFirstFlag()
		{
			// Bit 0 (value 1): with Flags 3 both this and HasSecondFlag, which tests bit 1 (value
			// 2), are true.
			return (this.Flags & 1) != 0;
		}
		[System.Runtime.CompilerServices.SpecialName]
		internal bool HasSecondFlag()
		{
			return (this.Flags & 2) != 0;
		}
	}
}
