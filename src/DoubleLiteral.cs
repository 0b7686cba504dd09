/*
 * Expression node for a double constant: the text comes from NumberFormatter.FormatDouble and is
 * written as a ResourceName, while serialization keeps the raw double.
 */
using System;
internal class DoubleLiteral : DataType
{
	internal double Value;
	internal DoubleLiteral()
	{
	}
	internal DoubleLiteral(double value)
	{
		this.Value = value;
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.Double;
		}
	}
	internal override void Emit(CodeWriter writer)
	{
		writer.Add(new ResourceName(NumberFormatter.FormatDouble(this.Value)));
	}
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(this.Value);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Value = reader.ReadDouble();
	}
}
