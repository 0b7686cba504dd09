/// <summary>
/// Array creation with its elements, written as the creation keyword, ElementType and the
/// elements in braces.
/// </summary>
internal class InitializedArrayExpression : DataType
{
	/// <summary>
	/// Saved and read as a uint, and passed unchanged to SessionState.WriteArrayElementType.
	/// </summary>
	internal uint ElementType;
	internal DataType[] Elements;

	internal InitializedArrayExpression()
	{
	}

	internal InitializedArrayExpression(uint elementType, DataType[] elements)
	{
		ElementType = elementType;
		Elements = elements;
	}

	internal override NodeKind Type
	{
		get { return NodeKind.RecordValue; }
	}

	internal override bool IsReference
	{
		get { return true; }
	}

	/// <summary>
	/// Emit, SerializeBody and Normalize all read Elements.Length. A node made with the
	/// parameterless constructor needs Elements set, or read back by DeserializeBody, before any of
	/// them runs.
	/// </summary>
	internal override void Emit(CodeWriter writer)
	{
		writer.Write(Keywords.NewOperator);
		SessionState.WriteArrayElementType(writer, ElementType);
		writer.Write(KnownNames.NoneValue);
		writer.Write(SyntaxTokens.BlockOpenTrailingSpace);
		// A list separator goes before every element but the first. Three elements give e0, e1,
		// e2; zero elements leave only the braces and the two NoneValue pieces.
		for (int i = 0; i < Elements.Length; i++)
		{
			if (i > 0)
				writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
			Elements[i].Emit(writer);
		}
		writer.Write(KnownNames.NoneValue);
		writer.Write(SyntaxTokens.BlockClose);
	}

	/// <summary>
	/// ElementType, a ushort element count, then the elements.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(ElementType);
		writer.Write((ushort)Elements.Length);
		for (int i = 0; i < Elements.Length; i++)
			Elements[i].Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		ElementType = reader.ReadUInt32();
		int count = reader.ReadUInt16();
		// The array is sized from the ushort count that SerializeBody wrote.
		Elements = new DataType[count];
		for (int i = 0; i < count; i++)
			Elements[i] = NodeFactory.ReadExpressionNode(reader);
	}

	internal override DataType Normalize()
	{
		for (int i = 0; i < Elements.Length; i++)
		{
			// Each element is simplified, then finalized, and stored back in place. The node
			// itself is returned.
			DataType field = DecodeState.Simplify(Elements[i]);
			Elements[i] = field.NormalizeFinal();
		}
		return this;
	}
}
