/// <summary>
/// Builds the text of a character literal.
/// </summary>
internal class CharHelper
{
	/// <summary>
	/// Quotes the character; quotes, backslashes and control characters are escaped, and any other
	/// character that is not a letter, digit, punctuation or symbol is written as a \u escape.
	/// </summary>
	internal static IEmitItem FormatCharLiteral(char value)
	{
		string text;
		switch (value)
		{
			case '\'': text = "\\'"; break;
			case '\\': text = "\\\\"; break;
			case '\0': text = "\\0"; break;
			case '\a': text = "\\a"; break;
			case '\b': text = "\\b"; break;
			case '\f': text = "\\f"; break;
			case '\n': text = "\\n"; break;
			case '\r': text = "\\r"; break;
			case '\t': text = "\\t"; break;
			case '\v': text = "\\v"; break;
			default:
				if (char.IsLetterOrDigit(value) || char.IsPunctuation(value) || char.IsSymbol(value) || value == ' ')
					text = value.ToString();
				else
					text = "\\u" + ((int)value).ToString("X4");
				break;
		}
		return new LiteralText("'" + text + "'");
	}
}
