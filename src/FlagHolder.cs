/// <summary>
/// Holds one boolean, false on creation, shared by everyone holding the same instance.
/// </summary>
internal class FlagHolder {
	internal bool IsSet = false;
}
