/// <summary>
/// Call of the method named by signature token _1 with the arguments si, written as the name and
/// the argument list in parentheses. Normalizing binds the arguments to the signature through
/// ResolveSignature, which subclasses supply.
/// </summary>
internal class _153 : DataType
{
	internal uint _1;
	internal DataType[] si;

	internal _153()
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
		SessionState._1(writer, _1);
		writer.Write(SyntaxTokens.SyntaxToken10);
		if (si != null)
		{
			for (int i = 0; i < si.Length; i++)
			{
				if (i > 0)
					writer.Write(SyntaxTokens.SyntaxToken15);
				si[i].Emit(writer);
			}
		}
		writer.Write(SyntaxTokens.SyntaxToken12);
	}

	/// <summary>
	/// Token, then a presence byte (0 = no arguments), a ushort count and the arguments.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(_1);
		if (si == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		writer.Write((ushort)si.Length);
		for (int i = 0; i < si.Length; i++)
			si[i].Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		_1 = reader.ReadUInt32();
		if (reader.ReadByte() == 1)
		{
			int count = reader.ReadUInt16();
			si = new DataType[count];
			for (int i = 0; i < count; i++)
				si[i] = NodeFactory._2(reader);
		}
	}
}
