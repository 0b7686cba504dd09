/// <summary>
/// Instruction kind of a parsed IL node, as OpcodeTable maps it: one-byte opcodes from 2 to 189,
/// two-byte (0xFE-prefixed) opcodes from 190 up; 0 stands for the 0xFE prefix itself.
/// </summary>
internal enum Owner : byte
{
	// The switch opcode (byte 0x45) maps to 70.
	Switch = 70
}
