using System.Collections;

/// <summary>
/// Splits the blob heap into length-prefixed entries indexed by their offset from the heap start.
/// </summary>
internal class BlobHeap
{
	internal int Offset;

	internal int Length;

	internal ArrayList Values = new ArrayList();

	internal Hashtable OffsetIndex = new Hashtable();

	internal BlobHeap(int x, int y)
	{
		Offset = x;
		Length = y;
	}

	internal void Read(ByteReader x)
	{
		x.SetPosition(Offset);
		int num = Offset + Length;
		int num2 = 0;
		int num4;
		int num3 = x.Position;
		while (x.Position < num)
		{
			int num5 = x.Position;
			byte b = x.ReadByte();
			// Compressed length: top bit 0 is one byte; 10 is two bytes with six high bits, e.g.
			// 0x81 0x02 gives 258; 110 is four bytes with five high bits.
			if ((b & 128) == 0)
			{
				num4 = b;
			}
			else
			{
				byte b2 = x.ReadByte();
				if ((b & 64) == 0)
				{
					b &= 63;
					num4 = (b << 8) + b2;
				}
				else
				{
					byte b3 = x.ReadByte();
					byte b4 = x.ReadByte();
					b &= 31;
					num4 = (b << 24) + (b2 << 16) + (b3 << 8) + b4;
				}
			}
			Values.Add(x.ReadBytes(num4));
			// Keys are heap-relative offsets, so GetBytes must receive an offset that starts an
			// entry or the lookup fails.
			OffsetIndex.Add(num5 - num3, num2);
			num2++;
		}
	}

	internal byte[] GetBytes(int x)
	{
		return (byte[])Values[(int)OffsetIndex[x]];
	}
}
