/*
 * FileStream subclass adding no behaviour; both constructors pass their arguments straight to the
 * matching FileStream constructors.
 */
using System.IO;

internal class FileBuffer : FileStream
{
    internal FileBuffer(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode,
        access, share)
    {
    }

    internal FileBuffer(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize) : base(path,
        mode, access, share, bufferSize)
    {
    }
}
