/// <summary>
/// Call of the method named by signature token MethodToken with the Arguments, written as the
/// name and the argument list in parentheses. Normalizing binds the arguments to the signature through
/// ResolveSignature, which subclasses supply.
/// </summary>
internal class SignatureCallExpression : DataType
{
	internal uint MethodToken;
	internal DataType[] Arguments;

	internal SignatureCallExpression()
	{
	}

	internal override NodeKind Type
	{
		get { return NodeKind.Signature; }
	}

	internal override bool IsReference
	{
		get { return true; }
	}

	internal virtual DataType ResolveSignature()
	{
		return this;
	}

	internal override DataType Normalize()
	{
		return ResolveSignature();
	}

	internal override void Emit(CodeWriter writer)
	{
		SessionState.WriteTypeOrStaticMember(writer, MethodToken);
		writer.Write(SyntaxTokens.ParenOpen);
		if (Arguments != null)
		{
			for (int i = 0; i < Arguments.Length; i++)
			{
				if (i > 0)
					writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
				Arguments[i].Emit(writer);
			}
		}
		writer.Write(SyntaxTokens.ParenClose);
	}

	/// <summary>
	/// Token, then a presence byte (0 = no arguments), a ushort count and the arguments.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(MethodToken);
		if (Arguments == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		writer.Write((ushort)Arguments.Length);
		for (int i = 0; i < Arguments.Length; i++)
			Arguments[i].Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		MethodToken = reader.ReadUInt32();
		if (reader.ReadByte() == 1)
		{
			int count = reader.ReadUInt16();
			Arguments = new DataType[count];
			for (int i = 0; i < count; i++)
				Arguments[i] = NodeFactory.ReadExpressionNode(reader);
		}
	}
}
