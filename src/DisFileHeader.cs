/*
 * Reads and writes the file signature: four fixed bytes followed by a 16-bit version.
 */
using System;
internal class DisFileHeader
{
	internal short Version;
	internal void WriteHeader(Writer writer)
	{
		writer.Write((byte)68);
		writer.Write((byte)105);
		writer.Write((byte)115);
		writer.Write((byte)35);
		// The version written is always the literal 1, not the Version field.
		writer.Write((short)1);
	}
	internal void ReadHeader(InputStream input, string fileName)
	{
		// The bytes are checked in order, and HeaderException names the file at the first
		// mismatch, so Version is set only after all four match.
		if (input.ReadByte() != 68)
		{
			throw new HeaderException(fileName);
		}
		if (input.ReadByte() != 105)
		{
			throw new HeaderException(fileName);
		}
		if (input.ReadByte() != 115)
		{
			throw new HeaderException(fileName);
		}
		if (input.ReadByte() != 35)
		{
			throw new HeaderException(fileName);
		}
		this.Version = input.ReadInt16();
	}
}
