/// <summary>
/// Read-only definition node shown with Icons.ImageIndex2.
/// </summary>
internal class DefinitionEntry : DefinitionNode
{
    internal override TreeItemKind Kind
    {
        get
        {
            return TreeItemKind.Definition;
        }
    }

    internal override int ImageIndex
    {
        get
        {
            return Icons.ImageIndex2;
        }
    }

    internal override bool IsReadOnly
    {
        get
        {
            // Always read-only; the static subclass keeps this value.
            return true;
        }
    }

    internal override void EmitEntry(CodeWriter writer)
    {
        // Printing is handed to DefinitionEmitter, which receives both this node and its
        // Definition.
        DefinitionEmitter.Emit(this, writer, this.Definition);
    }

    internal override bool TryGenerate(CodeWriter writer, SegmentList segments, bool full)
    {
        // Both TryGenerate and TryRender defer to Definition and return true whatever it writes.
        this.Definition.WriteSegments(writer, segments, full);
        return true;
    }

    internal override bool TryRender(NameBuilder builder, bool full)
    {
        this.Definition.WriteName(builder, full);
        return true;
    }
}
