/// <summary>
/// How a branch found by RewriteSession.TryMatch relates to the rewritten range.
/// </summary>
internal enum SelectionLinkKind : byte
{
	From,
	To,
	Nested
}
