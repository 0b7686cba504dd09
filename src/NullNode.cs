/// <summary>
/// Tree node for an interface type (kind Method). MethodEmitter writes its header.
/// </summary>
internal class NullNode : DefinitionNode {
    internal override TreeItemKind Kind {
        get {
            return TreeItemKind.Method;
        }
    }
    internal override int ImageIndex {
        get {
            return Icons.MethodImage;
        }
    }
    internal override void EmitEntry(CodeWriter writer) {
        MethodEmitter.EmitInterfaceHeader(this, writer, this.Definition);
    }
    public NullNode() {
    }
}
