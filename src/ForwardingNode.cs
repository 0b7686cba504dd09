/// <summary>
/// Reference wrapper: emits a leading token and then the inner type.
/// </summary>
internal class ForwardingNode : DataType
{
	internal DataType Inner;

	internal ForwardingNode()
	{
	}

	internal ForwardingNode(DataType x)
	{
		Inner = x;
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

	internal override void Emit(CodeWriter x)
	{
		x.Write(SyntaxTokens.ReferenceMarker);
		Inner.Emit(x);
	}

	internal override void SerializeBody(Writer x)
	{
		Inner.Serialize(x);
	}

	internal override void DeserializeBody(ByteReader x)
	{
		// Reading replaces the inner type, so the default constructor is only valid before
		// deserializing.
		Inner = NodeFactory.ReadDataType(x);
	}

	internal override DataType Normalize()
	{
		// Normalizes in place and keeps this wrapper rather than returning the inner type.
		Inner = Inner.Normalize();
		return this;
	}
}
