using System;
/// <summary>
/// Node that emits a keyword, the element type, and then the length expression in brackets.
/// </summary>
internal class AddressExpression : DataType
{
	internal uint ElementType;
	internal DataType Length;
	internal AddressExpression()
	{
	}
	internal AddressExpression(uint elementType, DataType length)
	{
		// The element type passes through the converter when the node is built; deserialization stores
		// the raw value.
		this.ElementType = Converter.Resolve(elementType);
		this.Length = length;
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
		writer.Add(Keywords.NewOperator);
		SessionState.WriteArrayElementType(writer, this.ElementType);
		writer.Add(SyntaxTokens.BracketOpen);
		this.Length.Emit(writer);
		writer.Add(SyntaxTokens.BracketClose);
		// When the session is locked, an extra flag token follows the expression.
		if (SessionState.isLocked)
		{
			writer.AddRange(Flags.Emitter);
		}
	}
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(this.ElementType);
		this.Length.Serialize(writer);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.ElementType = reader.ReadUInt32();
		this.Length = NodeFactory.ReadExpressionNode(reader);
	}
	internal override DataType Normalize()
	{
		// The length is rewritten by the decode state before it is normalized.
		this.Length = DecodeState.Simplify(this.Length);
		this.Length = this.Length.Normalize();
		return this;
	}
}
