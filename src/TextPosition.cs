internal class TextPosition
{
	internal int Column;

	internal int Row;

	internal TextPosition(int column, int row)
	{
		Column = column;
		Row = row;
	}

	internal TextPosition(TextPosition other)
	{
		Column = other.Column;
		Row = other.Row;
	}

	/// <summary>
	/// Comparisons read row first, then column; a null argument throws.
	/// </summary>
	public static bool Equal(TextPosition x, TextPosition y)
	{
		return x.Column == y.Column && x.Row == y.Row;
	}

	public static bool NotEqual(TextPosition x, TextPosition y)
	{
		if (x.Column == y.Column)
		{
			return x.Row != y.Row;
		}
		return true;
	}

	public static bool Less(TextPosition x, TextPosition y)
	{
		if (x.Row < y.Row)
		{
			return true;
		}
		if (x.Row > y.Row)
		{
			return false;
		}
		if (x.Column < y.Column)
		{
			return true;
		}
		return false;
	}

	public static bool Greater(TextPosition x, TextPosition y)
	{
		if (x.Row > y.Row)
		{
			return true;
		}
		if (x.Row < y.Row)
		{
			return false;
		}
		if (x.Column > y.Column)
		{
			return true;
		}
		return false;
	}

	internal static void Swap(TextPosition x, TextPosition y)
	{
		int column = x.Column;
		int row = x.Row;
		x.Column = y.Column;
		x.Row = y.Row;
		y.Column = column;
		y.Row = row;
	}

	public override bool Equals(object x)
	{
		TextPosition x2 = x as TextPosition;
		if (x2 != null)
		{
			return Equal(this, x2);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Packs column and row; equal positions always hash alike, and the multiplier can overflow
		// for wide columns.
		return 1000000 * Column + Row;
	}
}
