/// <summary>
/// Reads a signature blob by index and returns the value kind of an array's element type. An array
/// or szarray signature is followed to its element type, which is mapped to a token kind; any other
/// signature gives Kind46. The result and the reader are static and shared by the helper methods,
/// so calls must not overlap.
/// </summary>
internal class ValueKindResolver
{
    static Token result;
    static ByteReader reader = new ByteReader();

    static Token Resolve(int index)
    {
        // Kind46 is also returned when the element type byte is not mapped, or when a class or
        // value type tag is 2 or 3.
        result = Token.Kind46;
        ByteBlobTable.ByteBlobEntry entry = ResourceTable.BlobsTable.entries[index] as ByteBlobTable.ByteBlobEntry;
        reader.Buffer = entry.Data;
        byte op = reader.ReadByte();
        if ((ElementType)op == ElementType.Array)
        {
            ReadCall();
        }
        else if ((ElementType)op == ElementType.SzArray)
        {
            ReadEventCall();
        }
        return result;
    }

    static void ReadEventCall()
    {
        ReadValueKind();
    }

    /// <summary>
    /// After the element type, a general array's rank, size count and sizes, and bound count and
    /// bounds are read and discarded. A nested array recurses, so the innermost element type sets
    /// the result.
    /// </summary>
    static void ReadCall()
    {
        ReadValueKind();
        ReadPackedInt();
        for (int count = ReadPackedInt(), i = 0; i < count; i++)
        {
            ReadPackedInt();
        }
        for (int count = ReadPackedInt(), i = 0; i < count; i++)
        {
            ReadPackedInt();
        }
    }

    static void ReadValueKind()
    {
        byte op = reader.ReadByte();
        switch ((ElementType)op)
        {
            case ElementType.Boolean:
                result = Token.Kind15;
                break;
            case ElementType.Char:
                result = Token.Kind16;
                break;
            case ElementType.Int8:
                result = Token.Kind17;
                break;
            case ElementType.UInt8:
                result = Token.Kind18;
                break;
            case ElementType.Int16:
                result = Token.Kind19;
                break;
            case ElementType.UInt16:
                result = Token.Kind20;
                break;
            case ElementType.Int32:
                result = Token.Kind21;
                break;
            case ElementType.UInt32:
                result = Token.Kind22;
                break;
            case ElementType.Int64:
                result = Token.Kind23;
                break;
            case ElementType.UInt64:
                result = Token.Kind24;
                break;
            case ElementType.Single:
                result = Token.Kind25;
                break;
            case ElementType.Double:
                result = Token.Kind26;
                break;
            case ElementType.String:
                result = Token.Kind27;
                break;
            case ElementType.ValueType:
                ReadVariable();
                break;
            case ElementType.Class:
                ReadVariable();
                break;
            case ElementType.Array:
                ReadCall();
                break;
            case ElementType.TypedByRef:
                result = Token.TypedReference;
                break;
            case ElementType.IntPtr:
                result = Token.NativeInt;
                break;
            // Here UIntPtr yields NativeUInt, while ScriptSorter maps it to NativeInt.
            case ElementType.UIntPtr:
                result = Token.NativeUInt;
                break;
            case ElementType.Object:
                result = Token.Object;
                break;
            case ElementType.SzArray:
                ReadEventCall();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the tag matters here: 0 gives Kind35 and 1 gives Kind36, and the row is never looked
    /// up.
    /// </summary>
    static void ReadVariable()
    {
        int value = ReadPackedInt();
        int mode = value & 3;
        value >>= 2;
        if (mode == 0)
        {
            result = Token.Kind35;
        }
        else if (mode == 1)
        {
            result = Token.Kind36;
        }
    }

    static int ReadPackedInt()
    {
        int value;
        byte h0 = reader.ReadByte();
        // The same packed encoding as in ScriptSorter. For example, 0xC0 0x00 0x40 0x00 takes the
        // four-byte path and gives 0x4000 = 16384.
        if ((h0 & 128) == 0)
        {
            value = h0;
        }
        else
        {
            byte h1 = reader.ReadByte();
            if ((h0 & 64) == 0)
            {
                h0 &= 63;
                value = (h0 << 8) + h1;
            }
            else
            {
                byte h2 = reader.ReadByte();
                byte h3 = reader.ReadByte();
                h0 &= 31;
                value = (h0 << 24) + (h1 << 16) + (h2 << 8) + h3;
            }
        }
        return value;
    }
}
