/*
 * Holds the CLI header of a managed image as ECMA-335 lays it out: runtime version, metadata
 * location and size, flags, entry point token and six further directory pairs. The constructor
 * only records the file offset; Read must run before any field means anything, and it first moves
 * the shared reader to that offset, so the reader's earlier position is lost. The four predicates
 * each test one bit of Flags.
 */
using System;
using System.Windows.Forms;

internal class SectionHeader
{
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
	/// <summary>
	/// File position of the header's first byte, fixed at construction and used by every Read.
	/// </summary>
	internal int Offset;

	internal SectionHeader(int offset)
	{
		Offset = offset;
	}

	internal void Read(ByteReader reader)
	{
		reader.SetPosition(Offset);

		// Layout is 4+2+2+4+4+4+4, then six RVA/size pairs of 4-byte values. That makes 72 bytes in all.
		HeaderSize = reader.ReadInt32();
		MajorRuntimeVersion = reader.ReadInt16();
		MinorRuntimeVersion = reader.ReadInt16();
		MetadataRva = reader.ReadInt32();
		MetadataSize = reader.ReadInt32();
		Flags = reader.ReadUInt32();
		EntryPointToken = reader.ReadUInt32();
		ResourcesRva = reader.ReadInt32();
		ResourcesSize   = reader.ReadInt32();
		StrongNameRva   = reader.ReadInt32();
		StrongNameSize = reader.ReadInt32();
		CodeManagerRva = reader.ReadInt32();
		CodeManagerSize   = reader.ReadInt32();
		VTableFixupsRva   = reader.ReadInt32();
		VTableFixupsSize = reader.ReadInt32();
		ExportJumpsRva = reader.ReadInt32();
		ExportJumpsSize   = reader.ReadInt32();
		NativeHeaderRva   = reader.ReadInt32();
		NativeHeaderSize   = reader.ReadInt32();
	}

	/// <summary>
	/// Each of these tests returns false until Read has filled Flags, which starts at 0.
	/// </summary>
	internal bool IsILOnly()
	{
		return ((Flags & 0x00000001) == 0x00000001);
	}

	internal bool Requires32Bit()
	{
		return ((Flags & 0x00000002) == 0x00000002);
	}

	internal bool IsStrongNameSigned()
	{
		return ((Flags & 0x00000008) == 0x00000008);
	}

	internal bool TracksDebugData()
	{
		return ((Flags & 0x00010000) == 0x00010000);
	}
}
