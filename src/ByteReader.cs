/*
 * Holds a whole byte array and reads typed values from it at a moving Position. The array comes
 * from the constructor, the Buffer setter or Load. Each ReadX method decodes at Position with
 * BitConverter, in the platform's byte order, and then moves Position forward by the size of the
 * value. The Peek methods read at a given offset and leave Position unchanged. Nothing here checks
 * bounds: a read past the end throws from the array access or BitConverter. Save writes the whole
 * array to a new file.
 */
using System;
using System.IO;
using System.Text;

internal class ByteReader {
    private string path;
    private byte[] data;
    internal int Position;
    private Encoding utf8 = Encoding.UTF8;
    private UnicodeEncoding unicode = new UnicodeEncoding();

    /// <summary>
    /// Setting a new array also resets Position to 0, so reading starts again from the first byte.
    /// </summary>
    internal byte[] Buffer
    {
        get{ return data;}set {
        data = value;
        Position = 0;
        }
    }

    internal int Length
    {
        get{ return data.Length;}
    }

    /// <summary>
    /// True only while Position is below the last index. For example, with Length 10 it is true up
    /// to Position 8 and false from 9 on, so it is already false when one unread byte is left.
    /// </summary>
    internal bool HasMore
    {
        get {
        return Position < data.Length - 1;
        }
    }

    internal ByteReader() {
    }

    internal ByteReader(byte[] bytes) {
        data = bytes;
        Position = 0;
    }

    /// <summary>
    /// Only records the path and leaves the array null, so Load must run before any read.
    /// </summary>
    internal ByteReader(string fileName) {
        path = fileName;
        Position = 0;
    }

    internal void Load() {
        // Asks for ReadWrite sharing so another handle open on the file does not block the open.
        // The array is sized from the stream length and filled with one Read call.
        using (FileBuffer stream = new FileBuffer(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 36863)) {
            int length = (int)stream.Length;
        data = new byte[length];
        stream.Read(data, 0, length);
        stream.Flush();
        stream.Close();
        }
    }

    internal void Save(string fileName) {
        // File.Create replaces any existing file and writes the whole array, whatever Position is.
        using (FileStream stream = File.Create(fileName, 36863)) {
        stream.Write(data, 0, data.Length);
    }
    }

    internal void Prepare(string fileName, int offset, int length) {
    }

    internal void SetPosition(int position) {
        Position = position;
    }

    internal void Skip(int count) {
        Position += count;
    }

    internal bool ReadBool() {
        bool value = BitConverter.ToBoolean(data, Position);
        Position++;
        return value;
    }

    internal char ReadChar() {
        char value = BitConverter.ToChar(data, Position);
        Position += 2;
        return value;
    }

    internal sbyte ReadSByte() {
        sbyte value = (sbyte)data[Position];
        Position++;
        return value;
    }

    internal byte ReadByte() {
        byte value = data[Position];
        Position++;
        return value;
    }

    internal short ReadInt16() {
        short value = BitConverter.ToInt16(data, Position);
        Position += 2;
        return value;
    }

    internal ushort ReadUInt16() {
        ushort value = BitConverter.ToUInt16(data, Position);
        Position += 2;
        return value;
    }

    internal int ReadInt32() {
        int value = BitConverter.ToInt32(data, Position);
        Position += 4;
        return value;
    }

    /// <summary>
    /// Reads a table index whose width depends on small. When small is true it reads 2 unsigned
    /// bytes (0 to 65535) and advances 2; otherwise it reads 4 bytes and advances 4.
    /// </summary>
    internal int ReadCount(bool small) {
        int value;
        if (small) {
            value = BitConverter.ToUInt16(data, Position);
            Position += 2;
        } else {
            value = BitConverter.ToInt32(data, Position);
            Position += 4;
        }
        return value;
    }

    internal int PeekInt32(int offset) {
        return BitConverter.ToInt32(data, offset);
    }

    internal uint ReadUInt32() {
        uint value = BitConverter.ToUInt32(data, Position);
        Position += 4;
        return value;
    }

    internal long ReadInt64() {
        long value = BitConverter.ToInt64(data, Position);
        Position += 8;
        return value;
    }

    internal ulong ReadUInt64() {
        ulong value = BitConverter.ToUInt64(data, Position);
        Position += 8;
        return value;
    }

    internal float ReadSingle() {
        float value = BitConverter.ToSingle(data, Position);
        Position += 4;
        return value;
    }

    internal double ReadDouble() {
        double value = BitConverter.ToDouble(data, Position);
        Position += 8;
        return value;
    }

    /// <summary>
    /// BlockCopy copies the bytes into a new array, so the result does not share storage with data.
    /// </summary>
    internal byte[] ReadBytes(int count) {
        byte[] result = new byte[count];
        System.Buffer.BlockCopy(data, Position, result, 0, count);
        Position += count;
        return result;
    }

    internal byte[] PeekBytes(int offset, int count) {
        byte[] result = new byte[count];
        System.Buffer.BlockCopy(data, offset, result, 0, count);
        return result;
    }

    /// <summary>
    /// Scans to the next zero byte and decodes the bytes before it as UTF-8, then leaves Position
    /// just past the zero. If there is no zero byte, the scan indexes past the array and throws.
    /// For example, bytes 65 66 0 at Position 5 give "AB" and Position 8.
    /// </summary>
    internal string ReadCString() {
        int end = Position;
        while (data[end] != 0)
            end++;
        string text = utf8.GetString(data, Position, end - Position);
        end++;
        Position = end;
        return text;
    }

    internal string ReadString(int count) {
        string text = utf8.GetString(data, Position, count);
        Position += count;
        return text;
    }

    /// <summary>
    /// count is a number of bytes, decoded as little-endian UTF-16, so 6 bytes give 3 characters.
    /// </summary>
    internal string ReadUnicodeString(int count) {
        string text = unicode.GetString(data, Position, count);
        Position += count;
        return text;
    }
}
