/// <summary>
/// How a branch found by NestedBranchTracker.TryMatch relates to the tracked scope.
/// </summary>
internal enum MatchKind : byte
{
	Middle,
	End,
	Inner
}
