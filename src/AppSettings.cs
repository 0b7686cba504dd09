/// <summary>
/// Application state read by the start page.
/// </summary>
internal class AppSettings
{
    /// <summary>
    /// True while the program runs as the trial. No registration exists, so it stays true.
    /// </summary>
    internal static bool dox = true;
}
