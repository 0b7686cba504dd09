/// <summary>
/// Opens a .NET PE file and parses what the rewrite needs: the PE headers, the section table,
/// the CLI header, the metadata root with its heaps, and the "#~" table stream with its row counts.
/// _1 releases everything once the rewrite is done.
/// </summary>
internal class RewriteContext
{
    internal ByteReader tz;
    internal StringHeap ua;
    internal RecordHeader ub;
    internal TableHeader uc;
    internal SectionOffsets ud;
    internal SegmentTable ue;
    internal SectionHeader uf;
    internal ProfileTable ug;
    internal _245 uh;
    internal ModuleContext Tables;

    internal RewriteContext(string path)
    {
        tz = new ByteReader(path);
        tz.Load();

        // DOS header: "MZ", and the PE signature's offset at 0x3C.
        if (tz.Length < 64 || tz.ReadUInt16() != 0x5A4D)
        {
            throw new ModuleException(path);
        }
        tz.SetPosition(60);
        int peOffset = tz.ReadInt32();
        if (peOffset < 0 || peOffset > tz.Length - 24)
        {
            throw new ModuleException(path);
        }
        tz.SetPosition(peOffset);
        if (tz.ReadUInt32() != 0x4550)
        {
            throw new ModuleException(path);
        }
        // COFF header: machine, section count, time stamp, symbol table, symbol count, size of
        // the optional header, characteristics.
        tz.ReadUInt16();
        int sectionCount = tz.ReadUInt16();
        tz.Skip(12);
        int optionalSize = tz.ReadUInt16();
        tz.ReadUInt16();
        int optionalStart = tz.Position;

        ub = new RecordHeader(optionalStart);
        ub.Read(tz);
        int directories;
        if (ub.IsPe32())
        {
            // PE32: 28 standard bytes, then the 68 bytes TableHeader reads.
            uc = new TableHeader(optionalStart + 28);
            uc.Read(tz);
            directories = optionalStart + 96;
        }
        else if (ub.IsPe32Plus())
        {
            // PE32+: the Windows part is 88 bytes and has no BaseOfData.
            directories = optionalStart + 112;
        }
        else
        {
            throw new ModuleException(path);
        }
        ud = new SectionOffsets(directories);
        ud.ReadEntries(tz);

        ue = new SegmentTable(optionalStart + optionalSize, sectionCount);
        ue.Load(tz);

        // Data directory 14 is the CLI header.
        int cliHeader = ue.Translate(ud.Entry29);
        if (cliHeader == -1)
        {
            throw new ModuleException(path);
        }
        uf = new SectionHeader(cliHeader);
        uf.Read(tz);

        int metadata = ue.Translate(uf.MetadataRva);
        if (metadata == -1)
        {
            throw new ModuleException(path);
        }
        ug = new ProfileTable(metadata);
        ug.Read(tz);

        ua = new StringHeap(ug.SStart, ug.SLength);

        tz.SetPosition(ug.TildeStart);
        uh = new _245();
        uh.Read(tz);

        Tables = new ModuleContext(this);
        Tables.ReadSections(tz);
    }

    internal ByteReader Reader
    {
        get { return tz; }
    }

    internal SegmentTable Segments
    {
        get { return ue; }
    }

    internal SectionHeader Header
    {
        get { return uf; }
    }

    internal ProfileTable Heaps
    {
        get { return ug; }
    }

    /// <summary>
    /// Drops the file image and the parsed headers once the module has been built.
    /// </summary>
    internal void _1()
    {
        if (Tables != null)
        {
            Tables.Release();
        }
        Tables = null;
        tz = null;
        ua = null;
        ue = null;
        ug = null;
        uh = null;
    }
}
