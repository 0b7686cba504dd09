/*
 * Turns type references into lower-camel-case variable-style names. ReadTypeName decodes one
 * element-type byte from a shared ByteReader and either returns a fixed name for a built-in type
 * or resolves a TypeDef or TypeRef token through ToCamelCaseName; GetBlobTypeName points that
 * reader at a blob and skips its first byte beforehand. ToCamelCaseName keeps the text after the
 * last dot, lowercases its leading run of capitals and appends an underscore when the result is a
 * SymbolTable key. The builder and reader are static, so each call overwrites what the last one
 * left.
 */
using System;
using System.Windows.Forms;

internal class NameFormatter
{
    private static string boolName       = Strings._412(),
                          charName       = Strings._398(),
                          sbyteName      = Strings._532(),
                          byteName       = Symbols.KeyChar2(),
                          shortName      = Strings._454(),
                          ushortName     = Strings._509(),
                          intName        = Symbols.KeyChar3(),
                          uintName       = Strings._658(),
                          longName       = Symbols.KeyChar4(),
                          ulongName      = Strings._542(),
                          floatName      = Symbols.KeyChar5(),
                          doubleName     = Symbols.KeyChar6(),
                          stringName     = Symbols.KeyChar7(),
                          knownTypeName  = Strings._465(),
                          objectName     = Strings._335(),
                          intPtrName     = Strings._248(),
                          uintPtrName    = Strings._415(),
                          typedRefName   = Strings._316();

    /// <summary>
    /// Reused by every ToCamelCaseName call; it is reset at the start and its text is copied out
    /// with ToString before returning.
    /// </summary>
    private static System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder();
    /// <summary>
    /// Shared by GetBlobTypeName and the Read methods: its Buffer and position carry from one read
    /// to the next while one type is decoded.
    /// </summary>
    private static ByteReader reader = new ByteReader();

    private static string GetTypeDefName (
        int index)
    {
        TableBuilder.MethodEntry  typeDef = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
        return ToCamelCaseName( NameBuilder.FormatTypeName(typeDef) );
    }

    private static string GetTypeRefName (
        int index)
    {
        // The session's ExtraIndex gets the fixed knownTypeName instead of a looked-up name;
        // ReadTypeTokenName makes the same exception.
        if (index == AppGlobals.Session.ExtraIndex)
           return knownTypeName;

        TypeRefTable.TypeRefRow  typeRef = ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow;

        return ToCamelCaseName( NameBuilder.FormatMemberName(typeRef) );
    }

    internal static String ToCamelCaseName (
        string  name )
    {
        nameBuilder.Length = 0;
        int p;

        // index backwards till find a '.'
        for (p=name.Length-1 ; p>=0 ; p--)
        {
            if (name[p] == '.')
                break;
        }

        // Example: "System.IO.FileStream" has its last dot at index 9, so "FileStream" is kept;
        // with no dot p ends at -1 and the whole name is used, as it also is when the only dot is
        // at index 0.
        if (p>0)
            nameBuilder.Append(name, p+1, name.Length-p-1);
        else
            nameBuilder.Append(name);

        Char c = nameBuilder[0];
        nameBuilder[0] = Char.ToLower(c);

        // Lowercases the leading run of capitals after the first character, stopping at the first
        // non-capital: "XMLReader" becomes "xmlreader" and "FileStream" becomes "fileStream".
        for ( p=1; p<nameBuilder.Length ; p++)
        {
            c = nameBuilder[p];
            if (!Char.IsUpper(c))
                break;
            nameBuilder[p] = Char.ToLower(c);
        }

        String result = nameBuilder.ToString();
        // A name that is already a SymbolTable key gets a trailing underscore so it does not clash
        // with that entry.
        if (SymbolTable.Entries.ContainsKey(result))
            return result + "_";
        return result;
    }

    private static string GetBlobTypeName (
        int index)
    {
        ByteBlobTable.ByteBlobEntry  blob = ResourceTable.BlobsTable.entries[index] as ByteBlobTable.ByteBlobEntry;

        // ignore what data type at this point
        reader.Buffer = blob.Data;
        reader.ReadByte();

        // read data type
        return ReadTypeName();
    }

    private static string ReadTypeName ()
    {
        byte elementType = reader.ReadByte();
        // Bytes 20 and 29 recurse to name the type that follows them, 17 and 18 read a type token,
        // and any byte not listed yields an empty string.
        switch (elementType)
        {
            case 2:   return boolName;
            case 3:   return charName;
            case 4:   return sbyteName;
            case 5:   return byteName;
            case 6:   return shortName;
            case 7:   return ushortName;
            case 8:   return intName;
            case 9:   return uintName;
            case 10:  return longName;
            case 11:  return ulongName;
            case 12:  return floatName;
            case 13:  return doubleName;
            case 14:  return stringName;
            case 17: return ReadTypeTokenName();
            case 18: return ReadTypeTokenName();
            case 20:  return ReadTypeName();
            case 22:  return typedRefName;
            case 24:  return intPtrName;
            case 25:  return uintPtrName;
            case 28:  return objectName;
            case 29:  return ReadTypeName();
        }
        return string.Empty;
    }

    private static String ReadTypeTokenName()
    {
        int token = ReadCompressedInt();
        // Coded index: the low two bits pick the table, 0 for TypeDef and 1 for TypeRef, and the
        // rest is the row index; a value of 13 gives table 1 and index 3, and any other tag
        // returns an empty string.
        int table = token & 3;
        token >>= 2;

        if (table == 0)
        {
            TableBuilder.MethodEntry  typeDef = ResourceTable.TypeDefsTable.entries[token] as TableBuilder.MethodEntry;
            return ToCamelCaseName( NameBuilder.FormatTypeName(typeDef) );
        }
        else if (table == 1)
        {
            if (token == AppGlobals.Session.ExtraIndex)
                return knownTypeName;

            TypeRefTable.TypeRefRow  typeRef = ResourceTable.TypeRefsTable.entries[token] as TypeRefTable.TypeRefRow;
            return ToCamelCaseName( NameBuilder.FormatMemberName(typeRef) );
        }

        return string.Empty;
    }

    private static int ReadCompressedInt()
    {
        int  value;
        byte first = reader.ReadByte();
        // Compressed unsigned integer as in ECMA-335: a clear top bit means a single byte holding
        // 0 to 127.
        if ((first & 0x80) == 0)
        {
           value = first;

           return value;
        }

        byte second = reader.ReadByte();

        // Top bits 10 mean two bytes, with the high six bits taken from the first; bytes 0x81 0x02
        // give (1 << 8) + 2 = 258.
        if ((first & 0x40) == 0)
        {
           first &= 0x3F;
           value = (first << 8) + second;

           return value;
        }

        byte third = reader.ReadByte(),
             fourth = reader.ReadByte();
        
        // Top bits 11 mean four bytes, with five payload bits in the first; bytes 0xC0 0x00 0x40
        // 0x00 give 0x4000 = 16384.
        first &= 0x1F;
        value = (first << 24) + (second << 16) + (third << 8) + fourth;
        return value;
    }
}
