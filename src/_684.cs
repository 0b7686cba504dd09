/// <summary>
/// One line of the resource listing: a resource name and its size in bytes.
/// </summary>
internal class _684
{
	internal string dor;
	internal int dos;

	internal _684(string name, int size)
	{
		dor = name;
		dos = size;
	}
}
