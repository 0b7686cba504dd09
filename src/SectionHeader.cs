using System;
using System.Windows.Forms;

/// <summary>
/// Runtime header fields, read in file order from a fixed offset. Read must be called before any
/// field or flag check is meaningful.
/// </summary>
internal class SectionHeader
{
	// Header fields
	internal int HeaderSize;
	internal short MajorRuntimeVersion;
	internal short MinorRuntimeVersion;
	internal int MetadataRva;
	internal int MetadataSize;
	internal uint Flags;
	internal uint EntryPointToken;
	internal int ResourcesRva;
	internal int ResourcesSize;
	internal int StrongNameRva;
	internal int StrongNameSize;
	internal int CodeManagerRva;
	internal int CodeManagerSize;
	internal int VTableFixupsRva;
	internal int VTableFixupsSize;
	internal int ExportJumpsRva;
	internal int ExportJumpsSize;
	internal int NativeHeaderRva;
	internal int NativeHeaderSize;
	internal int Offset;

	// Constructor
	internal SectionHeader(int x)
	{
		Offset = x;
	}

	// Reads class contents from a binary source
	internal void Read(ByteReader stream)
	{
		// The fields are read strictly in sequence from Offset. Reordering or resizing any read
		// shifts every field after it.
		stream.SetPosition(Offset);

		// Layout is 4+2+2+4+4+4+4, then twelve 4-byte RVA/size pairs. That makes 72 bytes in all.
		HeaderSize = stream.ReadInt32();
		MajorRuntimeVersion = stream.ReadInt16();
		MinorRuntimeVersion = stream.ReadInt16();
		MetadataRva = stream.ReadInt32();
		MetadataSize = stream.ReadInt32();
		Flags = stream.ReadUInt32();
		EntryPointToken = stream.ReadUInt32();
		ResourcesRva = stream.ReadInt32();
		ResourcesSize   = stream.ReadInt32();
		StrongNameRva   = stream.ReadInt32();
		StrongNameSize = stream.ReadInt32();
		CodeManagerRva = stream.ReadInt32();
		CodeManagerSize   = stream.ReadInt32();
		VTableFixupsRva   = stream.ReadInt32();
		VTableFixupsSize = stream.ReadInt32();
		ExportJumpsRva = stream.ReadInt32();
		ExportJumpsSize   = stream.ReadInt32();
		NativeHeaderRva   = stream.ReadInt32();
		NativeHeaderSize   = stream.ReadInt32();
	}

	/// <summary>
	/// Each check tests a single bit of Flags. They are false until Read has run.
	/// </summary>
	internal bool HasFlagOne()
	{
		return ((Flags & 0x00000001) == 0x00000001);
	}

	internal bool HasFlagTwo()
	{
		return ((Flags & 0x00000002) == 0x00000002);
	}

	internal bool HasFlagEight()
	{
		return ((Flags & 0x00000008) == 0x00000008);
	}

	internal bool HasFlagHighBit()
	{
		// The bit tested here is 0x00010000, which is bit 16. It is not a low-order flag.
		return ((Flags & 0x00010000) == 0x00010000);
	}
}
