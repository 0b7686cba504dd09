/// <summary>
/// A symbol tree item that reports the Ref kind and its own icon.
/// </summary>
internal class RefElement : SymbolElement
{
    internal override TreeItemKind Kind { get { return TreeItemKind.Ref; } }

    internal override int ImageIndex { get { return Icons.ImageIndex26; } }
}
