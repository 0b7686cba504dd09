/// <summary>
/// Whether a recent entry is an assembly file or a project.
/// </summary>
internal enum RecentItemKind : byte
{
    File = 0,
    Project = 1,
}
