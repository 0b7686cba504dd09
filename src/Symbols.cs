/*
 * Builds a twelve-character string once, in the static constructor, by adding each step in turn to
 * a starting code, with each running total becoming the next character. KeyChar1 to KeyChar12 each
 * return one character of it, in order, as a one-character string.
 */
using System.Windows.Forms;

class Symbols
{
	private static string keyChars;

	static Symbols()
	{
		int[] steps = { 0, -3, 7, 3, -6, -2, 15, -30, -9, -6, 7, 35 };
		char[] chars = new char[steps.Length];
		int code = 101;
		for (int i = 0; i < steps.Length; ++ i)
		{
			// Steps are relative to the previous character, so changing one step shifts every
			// later character as well.
			code += steps[i]; chars[i] = (char)code;
		}
		keyChars = new string(chars);
	}

	internal static string KeyChar1() { return keyChars[0].ToString (); }

	internal static string KeyChar2() { return keyChars[1].ToString (); }

	internal static string KeyChar3() { return keyChars[2].ToString (); }

	internal static string KeyChar4() { return keyChars[3].ToString (); }

	internal static string KeyChar5() { return keyChars[4].ToString (); }

	internal static string KeyChar6() { return keyChars[5].ToString (); }

	internal static string KeyChar7() { return keyChars[6].ToString (); }

	internal static string KeyChar8() { return keyChars[7].ToString (); }

	internal static string KeyChar9() { return keyChars[8].ToString (); }

	internal static string KeyChar10() { return keyChars[9].ToString (); }

	internal static string KeyChar11() { return keyChars[10].ToString (); }

	internal static string KeyChar12() { return keyChars[11].ToString (); }
}
