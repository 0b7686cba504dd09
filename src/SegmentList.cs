/*
 * Collects emitted items and writes them in reverse order with a token between each pair: adding
 * A, B, C writes C, token, B, token, A.
 */
using System.Collections;

internal class SegmentList
{
	internal void Clear()
	{
		items.Clear();
	}

	internal void Add(IEmitItem item)
	{
		items.Add(item);
	}

	internal void WriteTo(CodeWriter writer)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			if (i > 0)
			{
				writer.Write(SyntaxTokens.SyntaxToken13);
			}
			writer.Write(items[count - 1 - i] as IEmitItem);
		}
	}

	private ArrayList items = new ArrayList();

	public SegmentList()
	{
	}
}
