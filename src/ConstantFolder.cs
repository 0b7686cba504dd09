/// <summary>
/// Folds a call on constant arguments (CompositeValue.Normalize) into the value it gives;
/// Result holds the folded value after TryFold returns true.
/// </summary>
internal class ConstantFolder
{
	internal static DataType Result;

	/// <summary>
	/// The one call the code knows a constant result for: the type of a type handle (the session's
	/// FinalSeed) on a type token is that type, typeof(T).
	/// </summary>
	internal static bool TryFold(uint tag, CompositeValue value, DataType[] elements)
	{
		if (tag == AppGlobals.Session.FinalSeed && elements.Length == 1)
		{
			TypeTokenLiteral type = elements[0] as TypeTokenLiteral;
			if (type != null)
			{
				Result = new TokenExpression(type.Value);
				return true;
			}
		}
		return false;
	}
}
