/// <summary>
/// An empty class with no members.
/// </summary>
internal class Placeholder
{
	
}
