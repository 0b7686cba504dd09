/// <summary>
/// Tree node for a delegate type (kind Field). It is a leaf that cannot expand and can be dragged,
/// and FieldEmitter writes its entry.
/// </summary>
internal class ContentBlock : DefinitionNode {
    internal override TreeItemKind Kind {
        get {
            return TreeItemKind.Field;
        }
    }
    internal override int ImageIndex {
        get {
            return Icons.FieldImage;
        }
    }
    internal override bool IsExpandable {
        get {
            return false;
        }
    }
    internal override bool IsDraggable {
        get {
            return true;
        }
    }
    internal override bool IsReference {
        get {
            return false;
        }
    }
    internal override void EmitEntry(CodeWriter writer) {
        FieldEmitter.Emit(this, writer, this.Definition);
    }
    public ContentBlock() {
    }
}
