/// <summary>
/// Takes over the record of another node and makes itself that record's owner.
/// </summary>
internal class CopiedNode : RecordNode
{
	internal CopiedNode()
	{
	}

	internal CopiedNode(RecordNode x)
	{
		Record = x.Record;
		Parent = x.Parent;
		((RecordItem)Record).Owner = this;
	}

	internal override NodeKind2 Kind
	{
		get
		{
			return NodeKind2.Copied;
		}
	}
}
