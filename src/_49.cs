/// <summary>
/// Whether a recent entry is an assembly file or a project.
/// </summary>
internal enum _49 : byte
{
    File = 0,
    Project = 1,
}
