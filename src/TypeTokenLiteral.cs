/*
 * Expression node for a type token, written as the TypeOf keyword with the type SessionState
 * writes inside parentheses. The value passes through Converter.Resolve only in the constructor,
 * while deserialization keeps the stored value.
 */
using System;
internal class TypeTokenLiteral : DataType
{
	internal uint Value;
	internal TypeTokenLiteral()
	{
	}
	internal TypeTokenLiteral(uint value)
	{
		this.Value = Converter.Resolve(value);
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.TypeToken;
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
		writer.Add(Keywords.TypeOf);
		writer.Add(SyntaxTokens.ParenOpen);
		SessionState.WriteTypeOrStaticMember(writer, this.Value);
		writer.Add(SyntaxTokens.ParenClose);
	}
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(this.Value);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Value = reader.ReadUInt32();
	}
}
