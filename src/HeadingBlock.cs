/// <summary>
/// Nested form of ContentBlock (a nested delegate): Kind StaticField, static and not modifiable.
/// </summary>
internal class HeadingBlock : ContentBlock {
    internal override TreeItemKind Kind {
        get {
            return TreeItemKind.StaticField;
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
