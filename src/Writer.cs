/*
 * BinaryWriter subclass adding no behaviour; the constructors forward the stream and the optional
 * encoding.
 */
using System.IO;
using System.Text;

internal class Writer : BinaryWriter
{
    internal Writer(Stream stream) : base(stream)
    {
    }

    internal Writer(Stream stream, Encoding encoding) : base(stream, encoding)
    {
    }
}
