/*
 * Holds a leaf node that names a local by a 16-bit index, and a static table of string keys.
 * LocalRefNode prints its opcode through IlWriter and then the name of item Constants.BaseIndex
 * plus its index. It writes and reads its four fields as a byte, a 32-bit integer, a byte and a
 * 16-bit integer, in that order, so SerializeBody and DeserializeBody must change together.
 * SymbolTable fills a Hashtable once, in its static constructor, with keys from Strings and null
 * values, so only whether a key is present carries meaning.
 */
using System.Collections;

internal class LocalRefNode : DataType
{
    internal Token Token;
    internal int Width;
    internal byte Flags;
    internal ushort Index;

    /// <summary>
    /// Fields stay at their defaults until DeserializeBody or direct assignment sets them.
    /// </summary>
    internal LocalRefNode()
    {
    }

    internal LocalRefNode(Token token, int width, byte flags, ushort index)
    {
        Token = token;
        Width = width;
        Flags = flags;
        Index = index;
    }

    internal override NodeKind Type => NodeKind.LocalRef;

    internal override void Emit(CodeWriter writer)
    {
        // Width and flags go only to the opcode printer; the index appears as a name, e.g. index 3
        // names item Constants.BaseIndex + 3.
        IlWriter.WriteOpcode(writer, Token, Width, Flags);
        writer.Append(new ItemNameSegment(Constants.BaseIndex + Index));
    }

    internal override void SerializeBody(Writer writer)
    {
        // The cast keeps only the low 8 bits of the token value, so only tokens that fit in a byte
        // come back unchanged from DeserializeBody.
        writer.Write((byte)Token);
        writer.Write(Width);
        writer.Write(Flags);
        writer.Write(Index);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        // Reads in exactly the order SerializeBody writes: byte, Int32, byte, UInt16. A mismatch
        // would shift every later field in the stream.
        Token = (Token)reader.ReadByte();
        Width = reader.ReadInt32();
        Flags = reader.ReadByte();
        Index = reader.ReadUInt16();
    }
}

internal class SymbolTable
{
    /// <summary>
    /// One table for the whole process, built by the static constructor before the class is first
    /// used.
    /// </summary>
    internal static Hashtable Entries;

    static SymbolTable()
    {
        // Hashtable.Add throws ArgumentException on a key already present, and on a null key. If
        // any two of these calls return the same string, the type initializer fails and
        // SymbolTable cannot be used.
        Entries = new Hashtable();
        Entries.Add(Strings.Text793(), null);
        Entries.Add(Strings.Text217(), null);
        Entries.Add(Strings.Text62(), null);
        Entries.Add(Strings.Text656(), null);
        Entries.Add(Strings.Text573(), null);
        Entries.Add(Strings.Text414(), null);
        Entries.Add(Strings.Text31(), null);
        Entries.Add(Strings.Text673(), null);
        Entries.Add(Strings.Text611(), null);
        Entries.Add(Strings.Text61(), null);
        Entries.Add(Strings.Text96(), null);
        Entries.Add(Strings.Text438(), null);
        Entries.Add(Strings.Text476(), null);
        Entries.Add(Strings.Text168(), null);
        Entries.Add(Strings.Text226(), null);
        Entries.Add(Strings.Text585(), null);
        Entries.Add(Strings.Text370(), null);
        Entries.Add(Strings.Text703(), null);
        Entries.Add(Strings.Text123(), null);
        Entries.Add(Strings.Text544(), null);
        Entries.Add(Strings.Text172(), null);
        Entries.Add(Strings.Text580(), null);
        Entries.Add(Strings.Text856(), null);
        Entries.Add(Strings.Text158(), null);
        Entries.Add(Strings.Text161(), null);
        Entries.Add(Strings.Text269(), null);
        Entries.Add(Strings.Text267(), null);
        Entries.Add(Strings.Text553(), null);
        Entries.Add(Strings.Text18(), null);
        Entries.Add(Strings.Text579(), null);
        Entries.Add(Strings.Text435(), null);
        Entries.Add(Strings.Text684(), null);
        Entries.Add(Strings.Text296(), null);
        Entries.Add(Strings.Text858(), null);
        Entries.Add(Strings.Text449(), null);
        Entries.Add(Strings.Text112(), null);
        Entries.Add(Strings.Text563(), null);
        Entries.Add(Strings.Text355(), null);
        Entries.Add(Strings.Text203(), null);
        Entries.Add(Strings.Text186(), null);
        Entries.Add(Strings.Text356(), null);
        Entries.Add(Strings.Text709(), null);
        Entries.Add(Strings.Text181(), null);
        Entries.Add(Strings.Text177(), null);
        Entries.Add(Strings.Text101(), null);
        Entries.Add(Strings.Text445(), null);
        Entries.Add(Strings.Text236(), null);
        Entries.Add(Strings.Text294(), null);
        Entries.Add(Strings.Text127(), null);
        Entries.Add(Strings.Text333(), null);
        Entries.Add(Strings.Text482(), null);
        Entries.Add(Strings.Text318(), null);
        Entries.Add(Strings.Text42(), null);
        Entries.Add(Strings.Text508(), null);
        Entries.Add(Strings.Text64(), null);
        Entries.Add(Strings.Text494(), null);
        Entries.Add(Strings.Text228(), null);
        Entries.Add(Strings.Text137(), null);
        Entries.Add(Strings.Text601(), null);
        Entries.Add(Strings.Text812(), null);
        Entries.Add(Strings.Text599(), null);
        Entries.Add(Strings.Text163(), null);
        Entries.Add(Strings.Text175(), null);
        Entries.Add(Strings.Text845(), null);
        Entries.Add(Strings.Text433(), null);
        Entries.Add(Strings.Text299(), null);
        Entries.Add(Strings.Text525(), null);
        Entries.Add(Strings.Text49(), null);
        Entries.Add(Strings.Text117(), null);
        Entries.Add(Strings.Text377(), null);
        Entries.Add(Strings.Text295(), null);
        Entries.Add(Strings.Text152(), null);
        Entries.Add(Strings.Text272(), null);
        Entries.Add(Strings.Text782(), null);
        Entries.Add(Strings.Text613(), null);
        Entries.Add(Strings.Text436(), null);
        Entries.Add(Strings.Text337(), null);
        Entries.Add(Strings.Text135(), null);
        Entries.Add(Strings.Text595(), null);
        Entries.Add(Strings.Text322(), null);
        Entries.Add(Strings.Text562(), null);
    }
}

internal class NodeHolder
{
    /// <summary>
    /// A single slot shared by the whole process, not one per instance.
    /// </summary>
    private static DataType current;
}
