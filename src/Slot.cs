/// <summary>
/// One tracked slot of ScopeTracker: the id and level of the loop it was seen in, and its state
/// (3 once it is found outside that loop).
/// </summary>
internal struct Slot
{
	internal int Id;
	internal int Level;
	internal int State;
}
