internal class ModifierWriter
{
	/// <summary>
	/// Writes at most one keyword: the lowest set bit among 2 to 0x80 wins. A value of 1 or 0
	/// writes nothing. Example: 6 writes Keywords._10.
	/// </summary>
	internal static void WriteModifiers(CodeWriter x, byte y)
	{
		ResourceName a = null;

		if ((y & (~1)) != 0)
		{
			if ((y & 2) != 0)
				a = Keywords._10;

			else if ((y & 4) != 0)
				a = Keywords._101;

			else if ((y & 8) != 0)
				a = Keywords._106;

			else if ((y & 0x10) != 0)
				a = Keywords._132;

			else if ((y & 0x20) != 0)
				a = Keywords._125;

			else if ((y & 0x40) != 0)
				a = Keywords._71;

			else if ((y & 0x80) != 0)
				a = Keywords._127;
		}

		if (a != null)
		{
			x.Add(SyntaxTokens.SyntaxToken18);
			x.Add(a);
		}
	}
}
