internal partial class TokenChecker
{
	/// <summary>
	/// Maps the raw token first, then checks it through the other overload.
	/// </summary>
	internal static bool IsKnownToken(uint token)
	{
		return TokenChecker.IsKnownToken(AppGlobals.sp._2(token));
	}
}
