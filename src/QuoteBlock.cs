/// <summary>
/// Static variant of NullNode, with kind StaticMethod and IsStatic true; everything else is
/// inherited.
/// </summary>
internal class QuoteBlock : NullNode {
    internal override TreeItemKind Kind {
        get {
            return TreeItemKind.StaticMethod;
        }
    }
    internal override bool IsStatic {
        get {
            return true;
        }
    }
    public QuoteBlock() {
    }
}
