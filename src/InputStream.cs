/*
 * BinaryReader subclass adding no behaviour; the constructors forward the stream and the optional
 * encoding to the base.
 */
using System.IO;
using System.Text;

internal class InputStream : BinaryReader
{
    internal InputStream(Stream stream) : base(stream)
    {
    }

    internal InputStream(Stream stream, Encoding encoding) : base(stream, encoding)
    {
    }
}
