using System;

/// <summary>
/// Symbol variant that differs only in kind and tree icon.
/// </summary>
internal class ArrayElement : SymbolElement
{
    internal override NodeKind2 Kind { get { return NodeKind2.Array; } }

    internal override int ImageIndex { get { return (int)Icons.ImageIndex3; } }
}
