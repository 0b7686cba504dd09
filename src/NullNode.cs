/// <summary>
/// Tree node for a method. MethodEmitter writes its entry as a call.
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
