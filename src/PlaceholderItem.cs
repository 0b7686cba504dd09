/// <summary>
/// Declares no members, so its instances hold no state.
/// </summary>
class PlaceholderItem
{
}
