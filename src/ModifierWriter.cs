/// <summary>
/// Writes at most one keyword for a modifier byte, with SyntaxToken18 before it. Bit 0 alone writes
/// nothing; otherwise the lowest set bit from 2 to 0x80 picks the keyword. Example: 0x0A picks the
/// keyword for 2.
/// </summary>
internal class ModifierWriter
{
	internal static void WriteModifiers(CodeWriter writer, byte modifiers)
	{
		ResourceName keyword = null;

		if ((modifiers & (~1)) != 0)
		{
			if ((modifiers & 2) != 0)
				keyword = Keywords._10;

			else if ((modifiers & 4) != 0)
				keyword = Keywords._101;

			else if ((modifiers & 8) != 0)
				keyword = Keywords._106;

			else if ((modifiers & 0x10) != 0)
				keyword = Keywords._132;

			else if ((modifiers & 0x20) != 0)
				keyword = Keywords._125;

			else if ((modifiers & 0x40) != 0)
				keyword = Keywords._71;

			else if ((modifiers & 0x80) != 0)
				keyword = Keywords._127;
		}

		if (keyword != null)
		{
			writer.Add(SyntaxTokens.SyntaxToken18);
			writer.Add(keyword);
		}
	}
}
