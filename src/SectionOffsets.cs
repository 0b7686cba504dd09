/// <summary>
/// The 16 PE data directories, an RVA and a size each (32 Int32 values), starting at the offset
/// given to the constructor. They span 128 bytes.
/// </summary>
internal class SectionOffsets
{
  /// <summary>
  /// File position of the first entry; ReadEntries moves the reader there before reading.
  /// </summary>
  internal int Offset;
  internal int ExportTableRva;
  internal int ExportTableSize;
  internal int ImportTableRva;
  internal int ImportTableSize;
  internal int ResourceTableRva;
  internal int ResourceTableSize;
  internal int ExceptionTableRva;
  internal int ExceptionTableSize;
  /// <summary>
  /// Under the PE format, this entry holds a file offset rather than an RVA.
  /// </summary>
  internal int CertificateTableRva;
  internal int CertificateTableSize;
  internal int BaseRelocationTableRva;
  internal int BaseRelocationTableSize;
  internal int DebugRva;
  internal int DebugSize;
  internal int ArchitectureRva;
  internal int ArchitectureSize;
  internal int GlobalPtrRva;
  internal int GlobalPtrSize;
  internal int TlsTableRva;
  internal int TlsTableSize;
  internal int LoadConfigTableRva;
  internal int LoadConfigTableSize;
  internal int BoundImportRva;
  internal int BoundImportSize;
  internal int IatRva;
  internal int IatSize;
  internal int DelayImportDescriptorRva;
  internal int DelayImportDescriptorSize;
  /// <summary>
  /// The fifteenth pair, read from Offset + 112, locates the CLI header of a managed image.
  /// </summary>
  internal int CliHeaderRva;
  internal int CliHeaderSize;
  /// <summary>
  /// The last pair, read from Offset + 120; the PE format reserves it.
  /// </summary>
  internal int ReservedRva;
  internal int ReservedSize;
  /// <summary>
  /// Only stores the position; nothing is read until ReadEntries is called.
  /// </summary>
  internal SectionOffsets(int offset)
  {
    this.Offset = offset;
  }
  /// <summary>
  /// Reads 32 four-byte values in PE directory order, each RVA before its size, so value k comes
  /// from Offset + 4k. The assignment order must not change, or every later field shifts. The
  /// reader is left at Offset + 128.
  /// </summary>
  internal void ReadEntries(ByteReader reader)
  {
    reader.SetPosition(Offset);
    ExportTableRva = reader.ReadInt32();
    ExportTableSize = reader.ReadInt32();
    ImportTableRva = reader.ReadInt32();
    ImportTableSize = reader.ReadInt32();
    ResourceTableRva = reader.ReadInt32();
    ResourceTableSize = reader.ReadInt32();
    ExceptionTableRva = reader.ReadInt32();
    ExceptionTableSize = reader.ReadInt32();
    CertificateTableRva = reader.ReadInt32();
    CertificateTableSize = reader.ReadInt32();
    BaseRelocationTableRva = reader.ReadInt32();
    BaseRelocationTableSize = reader.ReadInt32();
    DebugRva = reader.ReadInt32();
    DebugSize = reader.ReadInt32();
    ArchitectureRva = reader.ReadInt32();
    ArchitectureSize = reader.ReadInt32();
    GlobalPtrRva = reader.ReadInt32();
    GlobalPtrSize = reader.ReadInt32();
    TlsTableRva = reader.ReadInt32();
    TlsTableSize = reader.ReadInt32();
    LoadConfigTableRva = reader.ReadInt32();
    LoadConfigTableSize = reader.ReadInt32();
    BoundImportRva = reader.ReadInt32();
    BoundImportSize = reader.ReadInt32();
    IatRva = reader.ReadInt32();
    IatSize = reader.ReadInt32();
    DelayImportDescriptorRva = reader.ReadInt32();
    DelayImportDescriptorSize = reader.ReadInt32();
    CliHeaderRva = reader.ReadInt32();
    CliHeaderSize = reader.ReadInt32();
    ReservedRva = reader.ReadInt32();
    ReservedSize = reader.ReadInt32();
  }
}
