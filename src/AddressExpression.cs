using System;
/// <summary>
/// Node that emits a keyword, the address, and then the inner expression in brackets.
/// </summary>
internal class AddressExpression : DataType
{
	internal uint Address;
	internal DataType Inner;
	internal AddressExpression()
	{
	}
	internal AddressExpression(uint address, DataType inner)
	{
		// The address passes through the converter when the node is built; deserialization stores
		// the raw value.
		this.Address = Converter.Resolve(address);
		this.Inner = inner;
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.Address;
		}
	}
	internal override void Emit(CodeWriter writer)
	{
		writer._1(Keywords.NewOperator);
		SessionState._8(writer, this.Address);
		writer._1(SyntaxTokens.SyntaxToken08);
		this.Inner.Emit(writer);
		writer._1(SyntaxTokens.SyntaxToken09);
		// When the session is locked, an extra flag token follows the expression.
		if (SessionState.isLocked)
		{
			writer._3(Flags.Emitter);
		}
	}
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(this.Address);
		this.Inner.Serialize(writer);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Address = reader.ReadUInt32();
		this.Inner = NodeFactory._2(reader);
	}
	internal override DataType Normalize()
	{
		// The inner node is rewritten by the decode state before it is normalized.
		this.Inner = DecodeState.Simplify(this.Inner);
		this.Inner = this.Inner.Normalize();
		return this;
	}
}
