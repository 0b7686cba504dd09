/*
 * Literal node for an unsigned 32-bit value. It is written as hex or decimal depending on
 * DisplayOptions.HexValues, and stored as four bytes.
 */
using System;
internal class UInt32Literal : DataType
{
	internal uint Value;
	internal UInt32Literal()
	{
	}
	internal UInt32Literal(int value)
	{
		// The unchecked cast keeps the bit pattern, so -1 becomes 4294967295.
		this.Value = (uint)value;
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.UInt;
		}
	}
	internal override void Emit(CodeWriter writer)
	{
		if (DisplayOptions.HexValues)
		{
			// With the hex option, 255 is written as the prefix followed by "FF".
			writer.Add(new ResourceName(Prefix.Hex + this.Value.ToString("X")));
		}
		else
		{
			writer.Add(new ResourceName(this.Value.ToString()));
		}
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
