/// <summary>
/// Text of a string literal kept in the name table at the given index, with its escapes; the
/// quotes around it are written by the literal node (StringLiteralNode).
/// </summary>
internal class NumberText : LiteralText
{
	internal NumberText(int index)
		: base(NumberFormatter.EscapeString(AppGlobals.NamePool.GetAt(index)))
	{
	}
}
