/// <summary>
/// One entry of the NodeSelection stack: the selected conditional jump, the node it jumps to, and
/// how it links to the others (the index of the entry it leads to, and the link kind).
/// </summary>
internal struct SelectionStackEntry
{
	internal SelectedEntry Entry;
	internal CodeNode Next;
	internal int NextIndex;
	internal SelectionLinkKind LinkKind;
}
