/// <summary>
/// One line of the resource listing: a resource name and its size in bytes.
/// </summary>
internal class ResourceListingLine
{
	internal string Name;
	internal int Size;

	internal ResourceListingLine(string name, int size)
	{
		Name = name;
		Size = size;
	}
}
