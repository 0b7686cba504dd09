using System.Text;

internal class TextInserter
{
	private static StringBuilder buffer = new StringBuilder();

	/// <summary>
	/// Splits on CR and drops LF, so both CRLF and bare CR end a line; the final segment is always
	/// added, even when empty.
	/// </summary>
	internal static void AppendLines(CodeWriter x, string y)
	{
		buffer.Length = 0;
		for (int i = 0; i < y.Length; i++)
		{
			int c = y[i];
			if (c != 10)
			{
				if (c != 13)
				{
					buffer.Append(y[i]);
				}
				else
				{
					x.AddLine(new ResourceName(buffer.ToString()));
					buffer.Length = 0;
				}
			}
		}
		x.AddLine(new ResourceName(buffer.ToString()));
	}
}
