/// <summary>
/// Decimal text of a number, drawn like other literals.
/// </summary>
internal class NumberText : LiteralText
{
	internal NumberText(int value)
		: base(value.ToString(System.Globalization.CultureInfo.InvariantCulture))
	{
	}
}
