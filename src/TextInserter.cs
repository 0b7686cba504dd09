/*
 * Adds text to a writer line by line: each carriage return ends a line, line feeds are dropped,
 * and the remainder, even when empty, becomes the last line.
 */
using System.Text;

internal class TextInserter
{
	private static StringBuilder buffer = new StringBuilder();

	internal static void AppendLines(CodeWriter writer, string text)
	{
		buffer.Length = 0;
		for (int i = 0; i < text.Length; i++)
		{
			int c = text[i];
			if (c != 10)
			{
				if (c != 13)
				{
					buffer.Append(text[i]);
				}
				else
				{
					writer.AddLine(new ResourceName(buffer.ToString()));
					buffer.Length = 0;
				}
			}
		}
		writer.AddLine(new ResourceName(buffer.ToString()));
	}
}
