/// <summary>
/// Shared process-wide state for the current document; both flags start cleared.
/// </summary>
internal class SessionState {
	internal static bool isReady;
	internal static TreeItem currentDocument;
	internal static string currentPath;
	internal static int currentIndex;
	internal static bool isDirty = false;
	internal static bool isLocked = false;
}
