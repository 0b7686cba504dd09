/*
 * Reads a block of length-prefixed UTF-16 strings, length bytes long starting at offset, and lets
 * callers fetch a string by its position in the block. ReadStrings fills strings and indexMap,
 * which maps each entry's position relative to the block start to its list index, so GetString
 * works only after ReadStrings has run.
 */
using System.Collections;
using System.Collections.Specialized;

internal class StringBlock
{
    internal int offset;
    internal int length;
    internal System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();
    internal System.Collections.Hashtable indexMap = new System.Collections.Hashtable();

    internal StringBlock(int offset, int length)
    {
        this.offset = offset;
        this.length = length;
    }

    internal void ReadStrings(ByteReader reader)
    {
        reader.SetPosition(this.offset);

        int finish = this.offset + this.length;
        int stringCount = 0;
        int byteLength;

        int blockStart = reader.Position;

        // An entry needs the skipped byte and a length byte; the heap's last byte ends it.
        while (reader.Position < finish - 1)
        {
            reader.ReadByte();
            int prefixPosition = reader.Position;
            byte firstByte = reader.ReadByte();

            // The prefix is one byte when the top bit is clear (0 to 127). It is two bytes holding
            // 14 bits when it starts with bits 10, and four bytes holding 29 bits otherwise. For
            // example, 0x81 0x02 gives (1 << 8) + 2 = 258.
            if ((firstByte & 128) == 0)
            {
                byteLength = firstByte;
            }
            else
            {
                byte secondByte = reader.ReadByte();

                if ((firstByte & 64) == 0)
                {
                    firstByte &= 63;
                    byteLength = (firstByte << 8) + secondByte;
                }
                else
                {
                    byte thirdByte = reader.ReadByte();
                    byte fourthByte = reader.ReadByte();
                    firstByte &= 31;
                    byteLength = (firstByte << 24) + (secondByte << 16) + (thirdByte << 8) + fourthByte;
                }
            }

            // Zero-length entries get no list slot and no map key.
            if (byteLength > 0)
            {
                string text;

                // An odd length leaves its last byte unread; the ReadByte at the top of the next
                // pass consumes it.
                if ((byteLength % 2) == 0)
                {
                    text = reader.ReadUnicodeString(byteLength);
                }
                else
                {
                    text = reader.ReadUnicodeString(byteLength - 1);
                }

                this.strings.Add(text);
                // Keys are prefix positions relative to the block start, so a first non-empty
                // entry gets key 1 and index 0.
                this.indexMap.Add(prefixPosition - blockStart, stringCount);
                ++stringCount;
            }
        }
    }

    internal string GetString(int offset)
    {
        // An offset that is not a key yields null from the Hashtable, and unboxing that null to
        // int throws NullReferenceException.
        return this.strings[(int)this.indexMap[offset]];
    }
}
