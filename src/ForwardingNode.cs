/// <summary>
/// Wraps another DataType as a by-reference type. It emits the reference marker before the inner
/// type, serializes only the inner type, and normalizes the inner type in place while returning
/// itself.
/// </summary>
internal class ForwardingNode : DataType
{
	internal DataType Inner;

	internal ForwardingNode()
	{
	}

	internal ForwardingNode(DataType inner)
	{
		Inner = inner;
	}

	internal override NodeKind Type
	{
		get
		{
			return NodeKind.ByReference;
		}
	}

	internal override bool IsReference
	{
		get
		{
			return true;
		}
	}

	internal override void Emit(CodeWriter writer)
	{
		writer.Write(SyntaxTokens.ReferenceMarker);
		Inner.Emit(writer);
	}

	internal override void SerializeBody(Writer writer)
	{
		Inner.Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Inner = NodeFactory.ReadDataType(reader);
	}

	internal override DataType Normalize()
	{
		Inner = Inner.Normalize();
		return this;
	}
}
