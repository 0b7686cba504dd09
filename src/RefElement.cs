/// <summary>
/// Symbol variant that differs only in kind and tree icon.
/// </summary>
internal class RefElement : SymbolElement
{
    internal override NodeKind2 Kind { get { return NodeKind2.Ref; } }

    internal override int ImageIndex { get { return (int)Icons.ImageIndex26; } }
}
