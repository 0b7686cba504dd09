internal class FieldItem : DefinitionNode
{
	/// <summary>
	/// Tree node for a class type definition; output and rendering go to the attached definition.
	/// </summary>
	internal override TreeItemKind Kind
	{
		get
		{
			return TreeItemKind.ef;
		}
	}
	internal override int ImageIndex
	{
		get
		{
			return Icons.ImageIndex31;
		}
	}
	internal override bool IsSelectable
	{
		get
		{
			return true;
		}
	}
	/// <summary>
	/// Writes the list entry for this class by way of the emitter together with its definition.
	/// </summary>
	internal override void EmitEntry(CodeWriter writer)
	{
		Emitter.WriteTypeHeader(this, writer, this.Definition);
	}
	/// <summary>
	/// Always reports success after serializing the definition; full switches between the complete
	/// and the short form.
	/// </summary>
	internal override bool TryGenerate(CodeWriter writer, SegmentList segments, bool full)
	{
		this.Definition.WriteSegments(writer, segments, full);
		return true;
	}
	internal override bool TryRender(NameBuilder builder, bool full)
	{
		this.Definition.WriteName(builder, full);
		return true;
	}
}
