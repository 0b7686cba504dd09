/// <summary>
/// Folds a call on constant arguments (CompositeValue.Normalize) into the value it gives;
/// Result holds the folded value after TryFold returns true.
/// </summary>
internal class ConstantFolder
{
	internal static DataType Result;

	internal static bool TryFold(uint tag, CompositeValue value, DataType[] elements)
	{
		throw new System.NotImplementedException();
	}
}
