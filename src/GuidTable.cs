/*
 * Holds the GUIDs read from a byte range as consecutive 16-byte values, looked up by 1-based
 * index. ReadGuids must run before GetGuid.
 */
using System;

internal class GuidTable
{
    internal int BaseIndex;
    internal int ByteLength;

    internal System.Collections.ArrayList guids = new System.Collections.ArrayList();

    internal GuidTable(int baseIndex, int byteLength)
    {
        BaseIndex = baseIndex;
        ByteLength = byteLength;
    }

    internal void ReadGuids(ByteReader reader)
    {
        reader.SetPosition(BaseIndex);

        // slice off N*16 byte chunks
        for (int position = 0; position < ByteLength / 16; position++)
        {
            // The loop bound ByteLength / 16 drops trailing bytes: a length of 40 gives two GUIDs.
            byte[] bytes = reader.ReadBytes(16);
            guids.Add(new Guid(bytes));
        }
    }

    internal Guid GetGuid(int index)
    {
        // Index 1 returns the first GUID read, and index 0 is out of range.
        return (Guid)guids[index - 1];
    }
}
