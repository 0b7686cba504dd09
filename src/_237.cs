/// <summary>
/// How a branch found by RewriteSession.TryMatch relates to the rewritten range.
/// </summary>
internal enum _237 : byte
{
	From,
	To,
	Nested
}
