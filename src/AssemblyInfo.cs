/// <summary>
/// The Assembly row of the module: hash algorithm, version and name. Saved with the project.
/// </summary>
internal class AssemblyInfo
{
    internal int HashAlgorithm;
    internal int MajorVersion;
    internal int MinorVersion;
    internal int BuildNumber;
    internal int RevisionNumber;
    internal int NameIndex;

    internal AssemblyInfo()
    {
    }

    /// <summary>
    /// The version as four numbers joined by dots.
    /// </summary>
    internal string FormatVersion()
    {
        return string.Concat(MajorVersion.ToString(), ".", MinorVersion.ToString(), ".", BuildNumber.ToString(), ".", RevisionNumber.ToString());
    }

    internal void Write(Writer writer)
    {
        writer.Write(HashAlgorithm);
        writer.Write(MajorVersion);
        writer.Write(MinorVersion);
        writer.Write(BuildNumber);
        writer.Write(RevisionNumber);
        writer.Write(NameIndex);
    }

    /// <summary>
    /// Reads what Write(Writer) wrote, in the same order.
    /// </summary>
    internal void Read(InputStream input)
    {
        HashAlgorithm = input.ReadInt32();
        MajorVersion = input.ReadInt32();
        MinorVersion = input.ReadInt32();
        BuildNumber = input.ReadInt32();
        RevisionNumber = input.ReadInt32();
        NameIndex = input.ReadInt32();
    }
}
