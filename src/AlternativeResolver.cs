/// <summary>
/// The second way ResultResolver can turn the selected entries into one structure.
/// </summary>
internal class AlternativeResolver
{
	internal static int Resolve()
	{
		throw new System.NotImplementedException();
	}
}
