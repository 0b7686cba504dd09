using System;


/// <summary>
/// Holds ReferenceInfo rows. Entry 0 is never written or searched, so row indices start at 1.
/// </summary>
internal class ProjectData : ResourceTable
{
    StringTable stringTable;

	internal ProjectData(RecordContext x)
		: base(x)
	{
		stringTable = x.Source.stringTable;
	}

	internal override void WriteTable(Writer x)
	{
		// The count excludes entry 0. ReadTable reads this count and then the seven fields in this
		// exact order.
		x.Write(entries.Count - 1);
		for (int i = 1; i < entries.Count; i++)
		{
			ReferenceInfo g = entries[i] as ReferenceInfo;
			x.Write(g.Row);
			x.Write(g.Column);
			x.Write(g.Width);
			x.Write(g.Height);
			x.Write(g.Offset);
			x.Write(g.Id);
			x.Write(g.IsHidden);
		}
	}

	internal override void ReadTable(InputStream x)
	{
		int g = x.ReadInt32();
		for (int i = 0; i < g; i++)
		{
			ReferenceInfo h = new ReferenceInfo();
			h.Row = x.ReadInt16();
			h.Column = x.ReadInt16();
			h.Width = x.ReadInt16();
			h.Height = x.ReadInt16();
			h.Offset = x.ReadUInt32();
			h.Id = x.ReadInt32();
			h.IsHidden = x.ReadBoolean();
			entries.Add(h);
		}
	}

	/// <summary>
	/// Returns the first row index (1 or more) whose Id string matches, compared case-insensitively
	/// through ToLower, or -1 if none does.
	/// </summary>
	internal int FindIndexByName()
	{
		string m = Strings._586().ToLower();

		for (int i = 1; i < entries.Count; i++)
		{
			ReferenceInfo a = entries[i] as ReferenceInfo;

			if (stringTable.GetAt(a.Id).ToLower() == m)
				return i;
		}

		return -1;
	}

	internal class ReferenceInfo : RecordItem
	{
		internal short Row;
		internal short Column;
		internal short Width;
		internal short Height;
		internal uint Offset;
		internal int Id;
		internal bool IsHidden;
	}
}
