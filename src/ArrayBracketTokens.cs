/// <summary>
/// Builds one bracket text from two string resources at type initialization and keeps it as a
/// ResourceName, both plain and with a trailing space.
/// </summary>
internal class ArrayBracketTokens
{
	internal static ResourceName Brackets;
	internal static ResourceName BracketsSpaced;
	internal static string BracketText;
	static ArrayBracketTokens()
	{
		ArrayBracketTokens.BracketText = Strings._674() + Strings._625();
		ArrayBracketTokens.Brackets = new ResourceName(ArrayBracketTokens.BracketText);
		ArrayBracketTokens.BracketsSpaced = new ResourceName(ArrayBracketTokens.BracketText + " ");
	}
}
