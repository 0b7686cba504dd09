/*
 * Reads and writes the custom attribute rows, each stored as a kind byte, a flags byte, a 32-bit
 * offset and a blob with a 16-bit length in front. WriteTable and ReadTable use the same layout.
 */
using System;

internal partial class CustomAttributeTable : ResourceTable
{
  internal CustomAttributeTable(RecordContext context)
    : base(context)
  {
  }

  internal override void WriteTable(Writer writer)
  {
    // The count leaves out slot 0, and the loop skips it too. If only slot 0 exists, the count is
    // 0 and no rows follow.
    writer.Write(this.entries.Count - 1);
    for (int index = 1; index < this.entries.Count; ++index)
    {
      CustomAttributeTable.ResourceEntry entry = this.entries[index] as CustomAttributeTable.ResourceEntry;
      writer.Write(entry.Kind);
      writer.Write(entry.Flags);
      writer.Write(entry.Offset);
      // A null blob is written as length 0, and ReadTable then leaves Data null, so an empty array
      // also reads back as null.
      if (entry.Data != null)
      {
        writer.Write((ushort) entry.Data.Length);
        writer.Write(entry.Data);
      }
      else
        writer.Write((ushort) 0);
    }
  }

  internal override void ReadTable(InputStream input)
  {
    int entryCount = input.ReadInt32();
    for (int index = 0; index < entryCount; ++index)
    {
      CustomAttributeTable.ResourceEntry entry = new CustomAttributeTable.ResourceEntry();
      entry.Kind = input.ReadByte();
      entry.Flags = input.ReadByte();
      entry.Offset = input.ReadInt32();
      int count = input.ReadUInt16();
      if (count > 0)
        entry.Data = input.ReadBytes(count);
      // Read rows are appended after whatever entries already holds.
      this.entries.Add(entry);
    }
  }

  internal partial class ResourceEntry
  {
    // The owner's HasCustomAttribute tag and the constructor's CustomAttributeType tag.
    internal byte Kind;
    internal byte Flags;
    internal int Offset;
    internal byte[] Data;

    public ResourceEntry()
    {
    }
  }
}
