internal partial class TokenChecker
{
	/// <summary>
	/// Maps the raw token first, then checks it through the other overload.
	/// </summary>
	internal static bool IsKnownToken(uint token)
	{
		return TokenChecker.IsKnownToken(AppGlobals.Session.FindByHash(token));
	}

	/// <summary>
	/// Token.id is what the session's lookup gives when no known entry matched.
	/// </summary>
	internal static bool IsKnownToken(Token token)
	{
		return token != Token.NoMatch;
	}
}
