/// <summary>
/// A symbol tree item that reports the Pointer kind and its own icon.
/// </summary>
internal class PointerElement : SymbolElement
{
    internal override TreeItemKind Kind { get { return TreeItemKind.Pointer; } }

    internal override int ImageIndex { get { return Icons.ImageIndex23; } }
}
