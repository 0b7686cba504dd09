/*
 * Holds a character constant as an int, writes it as a char literal and stores it as a 32-bit
 * integer.
 */
using System;

internal class CharConstant : DataType
{
	internal int Value;

	internal CharConstant()
	{
	}

	internal CharConstant(int value)
	{
		Value = value;
	}

	internal override NodeKind Type
	{
		get
		{
			return NodeKind.CIL_Ldc_I4;
		}
	}

	internal override void Emit(CodeWriter writer)
	{
		// The cast keeps only the low 16 bits, so 0x10041 is formatted as char 0x41.
		writer.Add(CharHelper.FormatCharLiteral((char)Value));
	}

	internal override void SerializeBody(Writer writer)
	{
		writer.Write(Value);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Value = reader.ReadInt32();
	}
}
