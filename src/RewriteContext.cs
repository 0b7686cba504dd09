/// <summary>
/// Opens a .NET PE file and parses what the rewrite needs: the PE headers, the section table,
/// the CLI header, the metadata root with its heaps, and the "#~" table stream with its row counts.
/// Release releases everything once the rewrite is done.
/// </summary>
internal class RewriteContext
{
    internal ByteReader reader;
    internal StringHeap strings;
    internal RecordHeader optionalHeader;
    internal TableHeader windowsHeader;
    internal SectionOffsets dataDirectories;
    internal SegmentTable sections;
    internal SectionHeader clrHeader;
    internal ProfileTable metadataRoot;
    internal TableStreamHeader tableStream;
    internal ModuleContext Tables;

    internal RewriteContext(string path)
    {
        reader = new ByteReader(path);
        reader.Load();

        // DOS header: "MZ", and the PE signature's offset at 0x3C.
        if (reader.Length < 64 || reader.ReadUInt16() != 0x5A4D)
        {
            throw new ModuleException(path);
        }
        reader.SetPosition(60);
        int peOffset = reader.ReadInt32();
        if (peOffset < 0 || peOffset > reader.Length - 24)
        {
            throw new ModuleException(path);
        }
        reader.SetPosition(peOffset);
        if (reader.ReadUInt32() != 0x4550)
        {
            throw new ModuleException(path);
        }
        // COFF header: machine, section count, time stamp, symbol table, symbol count, size of
        // the optional header, characteristics.
        reader.ReadUInt16();
        int sectionCount = reader.ReadUInt16();
        reader.Skip(12);
        int optionalSize = reader.ReadUInt16();
        reader.ReadUInt16();
        int optionalStart = reader.Position;

        optionalHeader = new RecordHeader(optionalStart);
        optionalHeader.Read(reader);
        int directories;
        if (optionalHeader.IsPe32())
        {
            // PE32: 28 standard bytes, then the 68 bytes TableHeader reads.
            windowsHeader = new TableHeader(optionalStart + 28);
            windowsHeader.Read(reader);
            directories = optionalStart + 96;
        }
        else if (optionalHeader.IsPe32Plus())
        {
            // PE32+: the Windows part is 88 bytes and has no BaseOfData.
            directories = optionalStart + 112;
        }
        else
        {
            throw new ModuleException(path);
        }
        dataDirectories = new SectionOffsets(directories);
        dataDirectories.ReadEntries(reader);

        sections = new SegmentTable(optionalStart + optionalSize, sectionCount);
        sections.Load(reader);

        // Data directory 14 is the CLI header.
        int cliHeader = sections.Translate(dataDirectories.CliHeaderRva);
        if (cliHeader == -1)
        {
            throw new ModuleException(path);
        }
        clrHeader = new SectionHeader(cliHeader);
        clrHeader.Read(reader);

        int metadata = sections.Translate(clrHeader.MetadataRva);
        if (metadata == -1)
        {
            throw new ModuleException(path);
        }
        metadataRoot = new ProfileTable(metadata);
        metadataRoot.Read(reader);

        strings = new StringHeap(metadataRoot.SStart, metadataRoot.SLength);

        reader.SetPosition(metadataRoot.TildeStart);
        tableStream = new TableStreamHeader();
        tableStream.Read(reader);

        Tables = new ModuleContext(this);
        Tables.ReadSections(reader);
    }

    internal ByteReader Reader
    {
        get { return reader; }
    }

    internal SegmentTable Segments
    {
        get { return sections; }
    }

    internal SectionHeader Header
    {
        get { return clrHeader; }
    }

    internal ProfileTable Heaps
    {
        get { return metadataRoot; }
    }

    /// <summary>
    /// Drops the file image and the parsed headers once the module has been built.
    /// </summary>
    internal void Release()
    {
        if (Tables != null)
        {
            Tables.Release();
        }
        Tables = null;
        reader = null;
        strings = null;
        sections = null;
        metadataRoot = null;
        tableStream = null;
    }
}
