/*
 * Splits a heap byte range into length-prefixed byte arrays. It also maps each entry's offset from
 * the heap start to its list position, so GetBytes(offset) returns that entry's bytes.
 */
using System.Collections;

internal class BlobHeap
{
	internal int Offset;

	internal int Length;

	internal ArrayList Values = new ArrayList();

	internal Hashtable OffsetIndex = new Hashtable();

	internal BlobHeap(int offset, int length)
	{
		Offset = offset;
		Length = length;
	}

	internal void Read(ByteReader reader)
	{
		reader.SetPosition(Offset);
		int end = Offset + Length;
		int index = 0;
		int length;
		int heapStart = reader.Position;
		// The length prefix is one byte when the top bit is clear, two bytes when the top bits are
		// 10, and four when both are set. For example, 0x81 0x02 gives (1 << 8) + 2 = 258.
		while (reader.Position < end)
		{
			int entryStart = reader.Position;
			byte first = reader.ReadByte();
			if ((first & 128) == 0)
			{
				length = first;
			}
			else
			{
				byte second = reader.ReadByte();
				if ((first & 64) == 0)
				{
					first &= 63;
					length = (first << 8) + second;
				}
				else
				{
					byte third = reader.ReadByte();
					byte fourth = reader.ReadByte();
					first &= 31;
					length = (first << 24) + (second << 16) + (third << 8) + fourth;
				}
			}
			Values.Add(reader.ReadBytes(length));
			// Read must run only once: a second pass would add the same offset keys again, and
			// Hashtable.Add throws on a duplicate key.
			OffsetIndex.Add(entryStart - heapStart, index);
			index++;
		}
	}

	internal byte[] GetBytes(int offset)
	{
		// An offset that is not at the start of an entry finds no key, and unboxing the null
		// result throws.
		return (byte[])Values[(int)OffsetIndex[offset]];
	}
}
