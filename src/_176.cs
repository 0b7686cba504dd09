/// <summary>
/// Value of the record (value type) at Address, one value per field, written as the creation
/// keyword, the type and the field values in braces.
/// </summary>
internal class _176 : DataType
{
	internal uint Address;
	internal DataType[] Fields;

	internal _176()
	{
	}

	internal _176(uint address, DataType[] fields)
	{
		Address = address;
		Fields = fields;
	}

	internal override NodeKind Type
	{
		get { return NodeKind.RecordValue; }
	}

	internal override bool IsReference
	{
		get { return true; }
	}

	internal override void Emit(CodeWriter writer)
	{
		writer.Write(Keywords.NewOperator);
		SessionState._8(writer, Address);
		writer.Write(KnownNames.NoneValue);
		writer.Write(SyntaxTokens.SyntaxToken05);
		for (int i = 0; i < Fields.Length; i++)
		{
			if (i > 0)
				writer.Write(SyntaxTokens.SyntaxToken15);
			Fields[i].Emit(writer);
		}
		writer.Write(KnownNames.NoneValue);
		writer.Write(SyntaxTokens.SyntaxToken06);
	}

	/// <summary>
	/// Address, a ushort field count, then the field values.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(Address);
		writer.Write((ushort)Fields.Length);
		for (int i = 0; i < Fields.Length; i++)
			Fields[i].Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Address = reader.ReadUInt32();
		int count = reader.ReadUInt16();
		Fields = new DataType[count];
		for (int i = 0; i < count; i++)
			Fields[i] = NodeFactory._2(reader);
	}

	internal override DataType Normalize()
	{
		for (int i = 0; i < Fields.Length; i++)
		{
			DataType field = DecodeState.Simplify(Fields[i]);
			Fields[i] = field.NormalizeFinal();
		}
		return this;
	}
}
