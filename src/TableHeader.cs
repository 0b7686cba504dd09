using System.Windows.Forms;

/// <summary>
/// Header fields, read sequentially from Offset. Field order and widths must match the file layout.
/// </summary>
internal class TableHeader
{
	// Header fields
	internal int Field01;
	internal int Field02;
	internal int Field03;
	internal short Field04;
	internal short Field05;
	internal short Field06;
	internal short Field07;
	internal short Field08;
	internal short Field09;
	internal int Field10;
	internal int Field11;
	internal int Field12;
	internal int Field13;
	internal short Field14;
	internal short Field15;
	internal int Field16;
	internal int Field17;
	internal int Field18;
	internal int Field19;
	internal int Field20;
	internal int Field21;
	internal int Offset;

    // Constructor
    internal TableHeader(int x) {Offset = x;}

    /// <summary>
    /// Reads class contents from a binary source.
    /// </summary>
    internal void Read (
        ByteReader file)
	{
		// The layout is three ints, six shorts, four ints, two shorts, then six ints. That is
		// 12+12+16+4+24 = 68 bytes.
		file.SetPosition(Offset);

		Field01 = file.ReadInt32();
		Field02 = file.ReadInt32();
		Field03 = file.ReadInt32();
		Field04 = file.ReadInt16();
		Field05 = file.ReadInt16();
		Field06 = file.ReadInt16();
		Field07 = file.ReadInt16();
		Field08 = file.ReadInt16();
		Field09 = file.ReadInt16();
		Field10 = file.ReadInt32();
		Field11 = file.ReadInt32();
		Field12 = file.ReadInt32();
		Field13 = file.ReadInt32();
		Field14 = file.ReadInt16();
		Field15 = file.ReadInt16();
		Field16 = file.ReadInt32();
		Field17 = file.ReadInt32();
		Field18 = file.ReadInt32();
		Field19 = file.ReadInt32();
		Field20 = file.ReadInt32();
		Field21 = file.ReadInt32();
	}
}
