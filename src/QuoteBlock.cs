/// <summary>
/// Static-method variant of NullNode. Only Kind and IsStatic differ.
/// </summary>
internal class QuoteBlock : NullNode {
    internal override NodeKind2 Kind {
        get {
            return NodeKind2.StaticMethod;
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
