using System.Windows.Forms;

internal class IdentifierValidator
{
	internal static bool IsIdentifier(string x)
	{
		if (x.Length == 0)
		{
			return false;
		}
		if (!char.IsLetter(x[0]) && x[0] != '_')
		{
			return false;
		}
		for (int i = 1; i < x.Length; i++)
		{
			if (!char.IsLetterOrDigit(x[i]) && x[i] != '_')
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Like IsIdentifier but also accepts dots after the first character, so "a..b" and "a." pass.
	/// </summary>
	internal static bool IsQualifiedName(string x)
	{
		if (x.Length == 0)
		{
			return false;
		}
		if (!char.IsLetter(x[0]) && x[0] != '_')
		{
			return false;
		}
		for (int i = 1; i < x.Length; i++)
		{
			if (!char.IsLetterOrDigit(x[i]) && x[i] != '_' && x[i] != '.')
			{
				return false;
			}
		}
		return true;
	}

	internal static void ShowError(string x)
	{
		// The message text starts after the quote and name, so the string resource must close the
		// quote.
		MessageBox.Show("\"" + x + invalidNameMessage, invalidNameCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	private static string invalidNameMessage = Strings.InvalidNameMessage();

	private static string invalidNameCaption = Strings.InvalidNameCaption();

	private static string invalidQualifiedNameMessage = Strings.InvalidQualifiedNameMessage();

	private static string invalidQualifiedNameCaption = Strings.InvalidQualifiedNameCaption();

	public IdentifierValidator()
	{
	}
}
