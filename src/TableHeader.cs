/*
 * Reads the Windows-specific part of a 32-bit PE optional header from a fixed file offset into
 * public fields. The constructor stores only the offset; Read moves the shared reader there and
 * fills every field in one pass, so all fields stay 0 until it is called.
 */
using System.Windows.Forms;

/// <summary>
/// The PE optional header's Windows fields, read in order from Offset; order and widths matter.
/// </summary>
internal class TableHeader
{
	/// <summary>
	/// Read takes four bytes here, matching the PE32 form of this header.
	/// </summary>
	internal int ImageBase;
	internal int SectionAlignment;
	internal int FileAlignment;
	internal short MajorOperatingSystemVersion;
	internal short MinorOperatingSystemVersion;
	internal short MajorImageVersion;
	internal short MinorImageVersion;
	internal short MajorSubsystemVersion;
	internal short MinorSubsystemVersion;
	internal int Win32VersionValue;
	internal int SizeOfImage;
	internal int SizeOfHeaders;
	internal int CheckSum;
	internal short Subsystem;
	internal short DllCharacteristics;
	internal int SizeOfStackReserve;
	internal int SizeOfStackCommit;
	internal int SizeOfHeapReserve;
	internal int SizeOfHeapCommit;
	internal int LoaderFlags;
	internal int NumberOfRvaAndSizes;
	internal int Offset;

    internal TableHeader(int offset) {Offset = offset;}

    /// <summary>
    /// Reads class contents from a binary source.
    /// </summary>
    internal void Read (
        ByteReader reader)
	{
		// The widths add up to 68 bytes: three ints, six shorts, four ints, two shorts and six
		// ints, leaving the reader just past NumberOfRvaAndSizes.
		reader.SetPosition(Offset);

		ImageBase = reader.ReadInt32();
		SectionAlignment = reader.ReadInt32();
		FileAlignment = reader.ReadInt32();
		MajorOperatingSystemVersion = reader.ReadInt16();
		MinorOperatingSystemVersion = reader.ReadInt16();
		MajorImageVersion = reader.ReadInt16();
		MinorImageVersion = reader.ReadInt16();
		MajorSubsystemVersion = reader.ReadInt16();
		MinorSubsystemVersion = reader.ReadInt16();
		Win32VersionValue = reader.ReadInt32();
		SizeOfImage = reader.ReadInt32();
		SizeOfHeaders = reader.ReadInt32();
		CheckSum = reader.ReadInt32();
		Subsystem = reader.ReadInt16();
		DllCharacteristics = reader.ReadInt16();
		SizeOfStackReserve = reader.ReadInt32();
		SizeOfStackCommit = reader.ReadInt32();
		SizeOfHeapReserve = reader.ReadInt32();
		SizeOfHeapCommit = reader.ReadInt32();
		LoaderFlags = reader.ReadInt32();
		NumberOfRvaAndSizes = reader.ReadInt32();
	}
}
