/*
 * Sorts script entries in place in two steps. First, each entry's blob signature is read to record
 * a value kind and, for a class or value type, a name. Then the entries are ordered by kind and
 * name with a quicksort. Prepare must run before Sort, because Compare reads only the fields that
 * Prepare fills. The reader and the entry being analysed are static, so calls must not overlap.
 */
using System.Collections;

internal partial class ScriptSorter
{
    static ArrayList scripts;
    static ScriptEntry current;
    static ByteReader reader = new ByteReader();

    internal static void SortItems(ArrayList items)
    {
        // Prepare runs even for zero or one entry, so a single entry still gets its kind and name.
        scripts = items;
        Prepare();
        if (scripts.Count <= 1)
        {
            return;
        }
        Sort(0, scripts.Count - 1);
    }

    /// <summary>
    /// Reads the value kind and name of every entry from its label.
    /// </summary>
    static void Prepare()
    {
        for (int i = 0; i < scripts.Count; i++)
        {
            current = scripts[i] as ScriptEntry;
            // The entry's index field serves as the blob index here; ReadTypeDefOrRef can later
            // overwrite it with a TypeRef row.
            AnalyzeLabel(current.index);
        }
    }

    /// <summary>
    /// By value kind first, then by name.
    /// </summary>
    static int Compare(ScriptEntry left, ScriptEntry right)
    {
        int kind = (int)left.kind - (int)right.kind;
        if (kind != 0)
        {
            return kind;
        }
        // Equal kinds fall back to a culture-sensitive string comparison, in which a null name
        // sorts before any other name.
        return string.Compare(left.name, right.name);
    }

    static void Sort(int low, int high)
    {
        int left;
        do
        {
            left = low;
            int right = high;
            // The pivot is the entry object itself; Compare only reads its fields, so swaps do not
            // change it.
            ScriptEntry pivot = scripts[low + high >> 1] as ScriptEntry;
            do
            {
                while (Compare(scripts[left] as ScriptEntry, pivot) < 0)
                {
                    left++;
                }
                while (Compare(scripts[right] as ScriptEntry, pivot) > 0)
                {
                    right--;
                }
                if (left <= right)
                {
                    object temp = scripts[left];
                    scripts[left] = scripts[right];
                    scripts[right] = temp;
                    left++;
                    right--;
                }
            }
            while (left <= right);
            if (low < right)
            {
                Sort(low, right);
            }
            low = left;
        }
        while (left < high);
    }

    /// <summary>
    /// Only an array (20) or szarray (29) signature sets the kind of the current entry; other
    /// signatures leave it unchanged.
    /// </summary>
    static void AnalyzeLabel(int index)
    {
        ByteBlobTable.ByteBlobEntry entry = ResourceTable.BlobsTable.entries[index] as ByteBlobTable.ByteBlobEntry;
        reader.Buffer = entry.Data;
        // Only the element type after the first byte is read; any array rank or size bytes that
        // follow are not read.
        byte op = reader.ReadByte();

        if (op == 20)
        {
            ReadArray();
        }
        if (op == 29)
        {
            ReadSzArray();
        }
    }

    static void ReadSzArray()
    {
        ReadElementType();
    }

    static void ReadArray()
    {
        ReadElementType();
    }

    /// <summary>
    /// Maps a value-kind byte to a token kind; 17 and 18 read a TypeDefOrRef index and 20 and 29
    /// recurse into the element type.
    /// </summary>
    static void ReadElementType()
    {
        // Bytes 2 to 14 map in order to Kind15 to Kind27; for example, 8 gives Kind21.
        byte op = reader.ReadByte();
        switch (op)
        {
            case 2:
                {
                    current.kind = Token.Kind15;
                }
                break;
            case 3:
                {
                    current.kind = Token.Kind16;
                }
                break;
            case 4:
                {
                    current.kind = Token.Kind17;
                }
                break;
            case 5:
                {
                    current.kind = Token.Kind18;
                }
                break;
            case 6:
                {
                    current.kind = Token.Kind19;
                }
                break;
            case 7:
                {
                    current.kind = Token.Kind20;
                }
                break;
            case 8:
                {
                    current.kind = Token.Kind21;
                }
                break;
            case 9:
                {
                    current.kind = Token.Kind22;
                }
                break;
            case 10:
                {
                    current.kind = Token.Kind23;
                }
                break;
            case 11:
                {
                    current.kind = Token.Kind24;
                }
                break;
            case 12:
                {
                    current.kind = Token.Kind25;
                }
                break;
            case 13:
                {
                    current.kind = Token.Kind26;
                }
                break;
            case 14:
                {
                    current.kind = Token.Kind27;
                }
                break;
            case 17:
                {
                    // Both 17 and 18 read a coded TypeDefOrRef index, so both end in the same
                    // kinds.
                    ReadTypeDefOrRef();
                }
                break;
            case 18:
                {
                    ReadTypeDefOrRef();
                }
                break;
            case 20:
                {
                    ReadArray();
                }
                break;
            case 22:
                {
                    current.kind = Token.TypedReference;
                }
                break;
            case 24:
                {
                    // Both 24 and 25 give NativeInt.
                    current.kind = Token.NativeInt;
                }
                break;
            case 25:
                {
                    current.kind = Token.NativeInt;
                }
                break;
            case 28:
                {
                    current.kind = Token.Object;
                }
                break;
            case 29:
                {
                    ReadSzArray();
                }
                break;
            case 15:
            case 16:
            case 19:
            case 21:
            case 23:
            case 26:
            // These bytes, and any byte not listed, leave the entry's kind unchanged.
            case 27: break;
            default:
                break;
        }
    }

    static void ReadTypeDefOrRef()
    {
        // The low 2 bits select the table and the rest give the row. For example, 0x0D gives mode
        // 1 and row 3, a TypeRef.
        int value = ReadPackedInt();
        int mode = value & 3;
        value >>= 2;
        // Mode 0 sets the kind and name but leaves index alone; modes 2 and 3 set nothing.
        if (mode == 0)
        {
            TableBuilder.MethodEntry section = ResourceTable.TypeDefsTable.entries[value] as TableBuilder.MethodEntry;
            current.kind = Token.Kind35;
            current.name = AppGlobals.NamePool.GetAt(section.NameIndex);
        }
        else if (mode == 1)
        {
            TypeRefTable.TypeRefRow variable = ResourceTable.TypeRefsTable.entries[value] as TypeRefTable.TypeRefRow;
            current.kind = Token.Kind36;
            current.index = value;
            current.name = AppGlobals.NamePool.GetAt(variable.NameIndex);
        }
    }

    static int ReadPackedInt()
    {
        int value = 0;
        byte firstByte = reader.ReadByte();
        // A clear top bit means one byte. A top-two-bit pattern of 10 means two bytes carrying 14
        // value bits. Otherwise four bytes carry 29 value bits. For example, 0x81 0x02 gives (1 <<
        // 8) + 2 = 258.
        if ((firstByte & 128) == 0)
        {
            value = firstByte;
        }
        else
        {
            byte secondByte = reader.ReadByte();
            if ((firstByte & 64) == 0)
            {
                firstByte &= 63;
                value = (firstByte << 8) + secondByte;
            }
            else
            {
                byte thirdByte = reader.ReadByte();
                byte fourthByte = reader.ReadByte();
                firstByte &= 31;
                value = (firstByte << 24) + (secondByte << 16) + (thirdByte << 8) + fourthByte;
            }
        }
        return value;
    }
}
