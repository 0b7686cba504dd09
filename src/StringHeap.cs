/*
 * Reads a block of zero-terminated strings from Start for Length bytes and keeps them in order.
 * Each string's byte offset, counted from Start, maps to its list index, so Read must run before
 * GetString turns an offset into text.
 */
using System.Collections;
using System.Collections.Specialized;
internal class StringHeap
{
	internal int Start;
	internal int Length;
	internal StringCollection strings = new StringCollection();
	internal Hashtable offsets = new Hashtable();
	internal StringHeap(int start, int length)
	{
		this.Start = start;
		this.Length = length;
	}
	internal void Read(ByteReader reader)
	{
		reader.SetPosition(this.Start);
		int end = this.Start + this.Length;
		int index = 0;
		int basePosition = reader.Position;
		while (reader.Position < end)
		{
			int position = reader.Position;
			string value = reader.ReadCString();
			// Only the first string may be empty. Later empty strings get no index and no offset
			// entry. For example, "" at 0 and "A" at 1 give offsets 0→0 and 1→1.
			if (index == 0 || value != string.Empty)
			{
				this.strings.Add(value);
				this.offsets.Add(position - basePosition, index);
				index++;
			}
		}
	}
	internal string GetString(int offset)
	{
		return this.strings[(int)this.offsets[offset]];
	}
}
