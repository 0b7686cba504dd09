internal class KeywordTokens2
{
	internal static ResourceName KeywordText;
	internal static ResourceName KeywordTextPadded;
	internal static string Combined;
	/// <summary>
	/// Combines two token texts; the padded copy adds one trailing space.
	/// </summary>
	static KeywordTokens2()
	{
		KeywordTokens2.Combined = Strings._674() + Strings._625();
		string padded = KeywordTokens2.Combined + " ";
		KeywordTokens2.KeywordText = new ResourceName(KeywordTokens2.Combined);
		KeywordTokens2.KeywordTextPadded = new ResourceName(padded);
	}
}
