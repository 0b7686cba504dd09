/// <summary>
/// Turns the token operand of an instruction into the token a node keeps. Nodes apply it once
/// when they are built; what they serialize is the result, so reading back needs no conversion.
/// Declared in the global namespace so that it wins over System.Converter in files that use System.
/// </summary>
internal class Converter
{
	/// <summary>
	/// The decoder hands over metadata tokens (table in the top byte, row below), which the emit
	/// helpers and DecodeState take as they are.
	/// </summary>
	internal static uint Resolve(uint token)
	{
		return token;
	}
}
