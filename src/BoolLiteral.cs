/*
 * Expression node for a boolean constant: Emit writes the True or False keyword, and the value is
 * serialized as a single bool that ReadBool reads back.
 */
using System;
internal class BoolLiteral : DataType
{
	internal bool Value;
	internal BoolLiteral()
	{
	}
	internal BoolLiteral(bool value)
	{
		this.Value = value;
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.Bool;
		}
	}
	internal override void Emit(CodeWriter writer)
	{
		if (this.Value)
		{
			writer.Add(Keywords.True);
		}
		else
		{
			writer.Add(Keywords.False);
		}
	}
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(this.Value);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Value = reader.ReadBool();
	}
}
