using System.IO;

/// <summary>
/// Adds nothing to FileStream; both constructors pass every argument straight to the base.
/// </summary>
internal class FileBuffer : FileStream
{
    internal FileBuffer(string path, FileMode FileMode, FileAccess FileAccess, FileShare FileShare) : base(path, FileMode,
        FileAccess, FileShare)
    {
    }

    internal FileBuffer(string path, FileMode FileMode, FileAccess FileAccess, FileShare FileShare, int bufferSize) : base(path,
        FileMode, FileAccess, FileShare, bufferSize)
    {
    }
}
