/// <summary>
/// One tracked slot of ScopeTracker (a local variable): the id and level of the scope it was first
/// seen in, the statement it was seen in, and its state (1 once seen, 3 once it is found outside
/// that scope).
/// </summary>
internal struct Slot
{
	internal int Id;
	internal int Level;
	internal int State;
	internal CodeNode Node;
}
