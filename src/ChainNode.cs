/// <summary>
/// Declaration of several local variables of one type (Token), written as the type and the
/// variables separated by commas.
/// </summary>
internal class ChainNode : CodeNode
{
	internal DataType[] Items;
	internal uint Token;

	internal ChainNode()
	{
	}

	internal ChainNode(DataType[] items, uint token)
	{
		Items = items;
		Token = token;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Chain; }
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.StartLine();
		SessionState.WriteToken(writer, Token);
		writer.Write(KnownNames.NoneValue);
		for (int i = 0; i < Items.Length; i++)
		{
			if (i > 0)
				writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
			Items[i].Emit(writer);
		}
		writer.Write(SyntaxTokens.StatementEnd);
	}

	/// <summary>
	/// Token, a ushort item count, then the items.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(Token);
		writer.Write((ushort)Items.Length);
		for (int i = 0; i < Items.Length; i++)
			Items[i].Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Token = reader.ReadUInt32();
		int count = reader.ReadUInt16();
		Items = new DataType[count];
		for (int i = 0; i < count; i++)
			Items[i] = NodeFactory.ReadExpressionNode(reader);
	}
}
