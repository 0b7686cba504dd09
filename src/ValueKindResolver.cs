/// <summary>
/// Reads only the kind of a label's value, skipping its call operands so the reader stays in step.
/// </summary>
internal class ValueKindResolver
{
    static Token result;
    static ByteReader reader = new ByteReader();

    static Token Resolve(int index)
    {
        // Kind46 is returned when the label has no call or event call prefix.
        result = Token.Kind46;
        ByteBlobTable.ByteBlobEntry entry = ResourceTable.BlobsTable.entries[index] as ByteBlobTable.ByteBlobEntry;
        reader.Buffer = entry.Data;
        byte op = reader.ReadByte();
        if (op == 20)
        {
            ReadCall();
        }
        else if (op == 29)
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
    /// After the kind comes one packed value, then two counted lists of packed values, all read
    /// only to advance the reader.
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
        switch (op)
        {
            case 2:
                result = Token.Kind15;
                break;
            case 3:
                result = Token.Kind16;
                break;
            case 4:
                result = Token.Kind17;
                break;
            case 5:
                result = Token.Kind18;
                break;
            case 6:
                result = Token.Kind19;
                break;
            case 7:
                result = Token.Kind20;
                break;
            case 8:
                result = Token.Kind21;
                break;
            case 9:
                result = Token.Kind22;
                break;
            case 10:
                result = Token.Kind23;
                break;
            case 11:
                result = Token.Kind24;
                break;
            case 12:
                result = Token.Kind25;
                break;
            case 13:
                result = Token.Kind26;
                break;
            case 14:
                result = Token.Kind27;
                break;
            case 17:
                ReadVariable();
                break;
            case 18:
                ReadVariable();
                break;
            case 20:
                ReadCall();
                break;
            case 22:
                result = Token.TypedReference;
                break;
            case 24:
                result = Token.NativeInt;
                break;
            // Here 25 yields Kind30, while ScriptSorter maps 25 to Kind29.
            case 25:
                result = Token.NativeUInt;
                break;
            case 28:
                result = Token.Object;
                break;
            case 29:
                ReadEventCall();
                break;
            default:
                break;
        }
    }

    static void ReadVariable()
    {
        // Low 2 bits pick the table; modes 2 and 3 leave result unchanged.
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

    /// <summary>
    /// Same packed format as ScriptSorter: 1, 2 or 4 bytes chosen by the top two bits of the first
    /// byte.
    /// </summary>
    static int ReadPackedInt()
    {
        int value;
        byte h0 = reader.ReadByte();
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
