/*
 * Stores reference rows with four version parts, flags, a name index and a loaded flag. It writes
 * and reads them as a count followed by fixed-width fields, and looks up a row by name through the
 * source's string table.
 */
using System;


internal class ProjectData : ResourceTable
{
    StringTable stringTable;

	internal ProjectData(RecordContext context)
		: base(context)
	{
		// Taken once from the context source. FindIndexByName turns NameIndex into text through
		// it.
		stringTable = context.Source.stringTable;
	}

	internal override void WriteTable(Writer writer)
	{
		// Row 0 is skipped, so the count written is entries.Count - 1. Example: 4 entries write
		// count 3 and rows 1 to 3.
		writer.Write(entries.Count - 1);
		for (int i = 1; i < entries.Count; i++)
		{
			ReferenceInfo entry = entries[i] as ReferenceInfo;
			writer.Write(entry.MajorVersion);
			writer.Write(entry.MinorVersion);
			writer.Write(entry.BuildNumber);
			writer.Write(entry.RevisionNumber);
			writer.Write(entry.Flags);
			writer.Write(entry.NameIndex);
			writer.Write(entry.IsLoaded);
		}
	}

	internal override void ReadTable(InputStream input)
	{
		// The field widths must match WriteTable: four shorts, a uint, an int and a bool per row.
		int count = input.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			ReferenceInfo entry = new ReferenceInfo();
			entry.MajorVersion = input.ReadInt16();
			entry.MinorVersion = input.ReadInt16();
			entry.BuildNumber = input.ReadInt16();
			entry.RevisionNumber = input.ReadInt16();
			entry.Flags = input.ReadUInt32();
			entry.NameIndex = input.ReadInt32();
			entry.IsLoaded = input.ReadBoolean();
			entries.Add(entry);
		}
	}

	/// <summary>
	/// Returns the first row index (1 or more) whose name (NameIndex) matches the system module
	/// name, compared case-insensitively through ToLower, or -1 if none does.
	/// </summary>
	internal int FindIndexByName()
	{
		string systemName = Strings._586().ToLower();

		for (int i = 1; i < entries.Count; i++)
		{
			ReferenceInfo entry = entries[i] as ReferenceInfo;

			// Both sides are lowered with the current culture's rules before comparing.
			if (stringTable.GetAt(entry.NameIndex).ToLower() == systemName)
				return i;
		}

		return -1;
	}

	internal class ReferenceInfo : RecordItem
	{
		internal short MajorVersion;
		internal short MinorVersion;
		internal short BuildNumber;
		internal short RevisionNumber;
		internal uint Flags;
		internal int NameIndex;
		internal bool IsLoaded;
	}
}
