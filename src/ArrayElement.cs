/*
 * A symbol tree item that reports the Array kind and its own icon.
 */
using System;

internal class ArrayElement : SymbolElement
{
    internal override TreeItemKind Kind { get { return TreeItemKind.Array; } }

    internal override int ImageIndex { get { return Icons.ImageIndex3; } }
}
