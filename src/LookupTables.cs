/// <summary>
/// Holds seven arrays as plain fields; each starts null and nothing here fills them.
/// </summary>
internal class LookupTables
{
	internal int[] Offsets = null;
	internal ushort[] Codes = null;
	internal ushort[] Lengths;
	internal int[] Symbols = null;
	internal ushort[] Weights;
	internal ushort[] Flags;
	internal uint[] Checksums = null;
}
