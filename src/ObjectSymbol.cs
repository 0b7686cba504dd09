/// <summary>
/// A tree item that only overrides its kind, reporting Object.
/// </summary>
internal class ObjectSymbol : TreeItem {
	internal override TreeItemKind Kind {
		get {
			return TreeItemKind.Object;
		}
	}
}
