/// <summary>
/// Helpers for conditions built by the folding passes.
/// </summary>
internal class ConditionUtil
{
	/// <summary>
	/// Gives the condition of a ConditionNode that has absorbed the group it jumped over.
	/// </summary>
	internal static DataType Merge(DataType condition)
	{
		throw new System.NotImplementedException();
	}
}
