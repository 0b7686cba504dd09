/// <summary>
/// The signature resolver made last by BindingPatcher for the call whose arguments it patched.
/// </summary>
internal class ResolverState
{
	internal static TypeSignatureResolver Current;
}
