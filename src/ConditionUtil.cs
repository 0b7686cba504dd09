/// <summary>
/// Helpers for conditions built by the folding passes.
/// </summary>
internal class ConditionUtil
{
	/// <summary>
	/// Gives the condition of a ConditionNode that has absorbed the group it jumped over:
	/// if (c) goto X; else S; X: ... guards S by the opposite condition.
	/// </summary>
	internal static DataType Merge(DataType condition)
	{
		return TreeNavigator.Negate(condition, true);
	}
}
