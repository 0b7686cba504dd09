/// <summary>
/// Static-field variant of ContentBlock, marked static and not modifiable.
/// </summary>
internal class HeadingBlock : ContentBlock {
    internal override NodeKind2 Kind {
        get {
            return NodeKind2.StaticField;
        }
    }
    internal override bool IsStatic {
        get {
            return true;
        }
    }
    internal override bool IsModifiable {
        get {
            return false;
        }
    }
    public HeadingBlock() {
    }
}
