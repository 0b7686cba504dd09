using System.IO;

/// <summary>
/// Folder helpers for the export. Folder paths end with a separator, so file names are appended
/// to them by plain concatenation.
/// </summary>
internal class PathUtil
{
	/// <summary>
	/// Creates the sub-folder name inside folder (if it is not there yet) and returns its path with
	/// a trailing separator.
	/// </summary>
	internal static string Combine(string folder, string name)
	{
		string path = Path.Combine(folder, name);
		Directory.CreateDirectory(path);
		return path + Path.DirectorySeparatorChar;
	}

	internal static bool Exists(string folder, string name)
	{
		return Directory.Exists(Path.Combine(folder, name));
	}
}
