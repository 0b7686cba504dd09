/// <summary>
/// Read-only definition node shown with Icon2.
/// </summary>
internal class DefinitionEntry : DefinitionNode
{
    internal override NodeKind2 Kind
    {
        get
        {
            return NodeKind2.Definition;
        }
    }

    internal override int ImageIndex
    {
        get
        {
            return Icons.Icon2;
        }
    }

    internal override bool IsReadOnly
    {
        get
        {
            return true;
        }
    }

    internal override void EmitEntry(CodeWriter writer)
    {
        DefinitionEmitter.Emit(this, writer, this.Definition);
    }

    internal override bool TryGenerate(CodeWriter writer, SegmentList segments, bool full)
    {
        // Always succeeds; output comes from the definition's own serializer.
        this.Definition.Serialize(writer, segments, full);
        return true;
    }

    internal override bool TryRender(NameBuilder builder, bool full)
    {
        this.Definition.SerializeTo(builder, full);
        return true;
    }
}
