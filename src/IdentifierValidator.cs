/*
 * Static checks for names typed into editors, plus a message box for a rejected name. IsIdentifier
 * accepts a letter or underscore followed by letters, digits or underscores; IsQualifiedName also
 * allows dots after the first character, so a leading dot fails while trailing or doubled dots
 * pass.
 */
using System.Windows.Forms;

internal class IdentifierValidator
{
	internal static bool IsIdentifier(string name)
	{
		// Empty names fail both checks; e.g. "a.b" passes only IsQualifiedName.
		if (name.Length == 0)
		{
			return false;
		}
		if (!char.IsLetter(name[0]) && name[0] != '_')
		{
			return false;
		}
		for (int i = 1; i < name.Length; i++)
		{
			if (!char.IsLetterOrDigit(name[i]) && name[i] != '_')
			{
				return false;
			}
		}
		return true;
	}

	internal static bool IsQualifiedName(string name)
	{
		if (name.Length == 0)
		{
			return false;
		}
		if (!char.IsLetter(name[0]) && name[0] != '_')
		{
			return false;
		}
		for (int i = 1; i < name.Length; i++)
		{
			if (!char.IsLetterOrDigit(name[i]) && name[i] != '_' && name[i] != '.')
			{
				return false;
			}
		}
		return true;
	}

	internal static void ShowError(string name)
	{
		MessageBox.Show("\"" + name + invalidNameMessage, invalidNameCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	private static string invalidNameMessage = Strings.InvalidNameMessage();

	private static string invalidNameCaption = Strings.InvalidNameCaption();

	private static string invalidQualifiedNameMessage = Strings.InvalidQualifiedNameMessage();

	private static string invalidQualifiedNameCaption = Strings.InvalidQualifiedNameCaption();

	public IdentifierValidator()
	{
	}
}
