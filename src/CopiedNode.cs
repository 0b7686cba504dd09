/// <summary>
/// Tree element that takes over another element's record and parent, then points that record back
/// at itself.
/// </summary>
internal class CopiedNode : SymbolElement
{
	internal CopiedNode()
	{
	}

	internal CopiedNode(SymbolElement source)
	{
		Element = source.Element;
		Parent = source.Parent;
		((RecordItem)Element).Node = this;
	}

	internal override TreeItemKind Kind
	{
		get
		{
			return TreeItemKind.Copied;
		}
	}
}
