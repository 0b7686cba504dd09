/// <summary>
/// Takes over the record of another node and makes itself that record's owner.
/// </summary>
internal class CopiedNode : SymbolElement
{
	internal CopiedNode()
	{
	}

	internal CopiedNode(SymbolElement x)
	{
		Element = x.Element;
		Parent = x.Parent;
		((RecordItem)Element).Node = this;
	}

	internal override NodeKind2 Kind
	{
		get
		{
			return NodeKind2.Copied;
		}
	}
}
