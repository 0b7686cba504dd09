/// <summary>
/// Mutable column-and-row position with value equality and ordering by row first, then column. The
/// static comparisons read fields directly, so neither argument may be null; Swap exchanges the
/// coordinates of two existing objects in place.
/// </summary>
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

	public static bool Equal(TextPosition left, TextPosition right)
	{
		return left.Column == right.Column && left.Row == right.Row;
	}

	public static bool NotEqual(TextPosition left, TextPosition right)
	{
		if (left.Column == right.Column)
		{
			return left.Row != right.Row;
		}
		return true;
	}

	public static bool Less(TextPosition left, TextPosition right)
	{
		// Row decides first: column 9 on row 1 is less than column 0 on row 2; positions on the
		// same row compare by column.
		if (left.Row < right.Row)
		{
			return true;
		}
		if (left.Row > right.Row)
		{
			return false;
		}
		if (left.Column < right.Column)
		{
			return true;
		}
		return false;
	}

	public static bool Greater(TextPosition left, TextPosition right)
	{
		if (left.Row > right.Row)
		{
			return true;
		}
		if (left.Row < right.Row)
		{
			return false;
		}
		if (left.Column > right.Column)
		{
			return true;
		}
		return false;
	}

	internal static void Swap(TextPosition first, TextPosition second)
	{
		int column = first.Column;
		int row = first.Row;
		first.Column = second.Column;
		first.Row = second.Row;
		second.Column = column;
		second.Row = row;
	}

	public override bool Equals(object obj)
	{
		TextPosition other = obj as TextPosition;
		if (other != null)
		{
			return Equal(this, other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// E.g. column 3, row 7 hashes to 3000007; rows under a million keep positions on different
		// columns apart, and large columns wrap around.
		return 1000000 * Column + Row;
	}
}
