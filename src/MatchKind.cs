/// <summary>
/// How a branch found by ScopeTracker2.TryMatch relates to the tracked scope.
/// </summary>
internal enum MatchKind : byte
{
	Middle,
	End,
	Inner
}
