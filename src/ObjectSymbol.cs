internal class ObjectSymbol : TreeItem {
	/// <summary>
	/// Marks this tree item as an object node.
	/// </summary>
	internal override NodeKind2 Kind {
		get {
			return NodeKind2.Object;
		}
	}
}
