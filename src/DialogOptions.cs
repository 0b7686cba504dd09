/// <summary>
/// Picks which of the two remembered folders (ProductInfo) a file dialog starts in and updates.
/// </summary>
internal enum DialogOptions : byte
{
	First = 0,
	Second = 1
}
