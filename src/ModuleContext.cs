internal partial class ModuleContext
{
    internal ModuleTable Section1Reader;
    internal ByteTripleListSerializer Section2Reader;
    internal RecordSectionReaderA Section3Reader;
    internal IntTable Section4Reader;
    internal PairTableSection Section5Reader;
    internal MethodPtrTable Section6Reader;
    internal MethodTable Section7Reader;
    internal IndexEntryTable Section8Reader;
    internal OffsetTable Section9Reader;
    internal _581 Section10Reader;
    internal OperandTable Section11Reader;
    internal RecordSectionReaderB Section12Reader;
    internal OperandMappingTable Section13Reader;
    internal SmallRecord Section14Reader;
    internal ExceptionClauseTable Section15Reader;
    internal RecordTable Section16Reader;
    internal PairTable Section17Reader;
    internal ListEntryTable Section18Reader;
    internal IntPairListSerializer Section19Reader;
    internal IntegerListSerializer Section20Reader;
    internal RecordTableBuilder Section21Reader;
    internal PairListBlock Section22Reader;
    internal ExtendedIndexTable Section23Reader;
    internal _232 Section24Reader;
    internal SwitchTableSection Section25Reader;
    internal MethodImplTable Section26Reader;
    internal ModuleRefList Section27Reader;
    internal EntryListBlock Section28Reader;
    internal PackedFlagRecord Section29Reader;
    internal IndexedPairListSerializer Section30Reader;
    internal RowTable Section31Reader;
    internal TypedList Section32Reader;
    internal TripleSection Section33Reader;
    internal TypeDefTable Section34Reader;
    internal ShortRecordTable Section35Reader;
    internal _572 Section36Reader;
    internal WideRecordTable Section37Reader;
    internal ExportedTypeTable Section38Reader;
    internal ManifestResourceTable Section39Reader;
    internal PairListReader Section40Reader;
    internal RewriteContext Source;
    internal StringHeap StringTable;
    internal _245 HeaderInfo;
    internal SegmentTable BlobTable;
    internal ByteReader TextTable;
    private int heapSize1;
    private int heapSize2;
    private int heapSize3;
    private int heapSize4;
    private int heapSize5;
    private int heapSize6;
    private int heapSize7;
    private int heapSize8;
    private System.Collections.ArrayList tables = new System.Collections.ArrayList();
    // The tables under the names the readers use.
    internal ModuleTable Modules { get { return this.Section1Reader; } }
    internal ByteTripleListSerializer TypeRefTable { get { return this.Section2Reader; } }
    internal RecordSectionReaderA TypeDefTable { get { return this.Section3Reader; } }
    internal PairTableSection FieldTable { get { return this.Section5Reader; } }
    internal MethodTable MethodTable { get { return this.Section7Reader; } }
    internal OffsetTable ParamTable { get { return this.Section9Reader; } }
    internal OperandTable MemberRefTable { get { return this.Section11Reader; } }
    internal RecordTable ClassLayoutTable { get { return this.Section16Reader; } }
    internal PairTable FieldLayoutTable { get { return this.Section17Reader; } }
    internal RecordTableBuilder Events { get { return this.Section21Reader; } }
    internal _232 ListTable { get { return this.Section24Reader; } }
    internal ModuleRefList ModuleRefTable { get { return this.Section27Reader; } }
    internal EntryListBlock TypeSpecTable { get { return this.Section28Reader; } }
    internal PackedFlagRecord ImplMapTable { get { return this.Section29Reader; } }
    internal RowTable AssemblyTable { get { return this.Section31Reader; } }
    internal TypeDefTable AssemblyRefTable { get { return this.Section34Reader; } }
    internal ManifestResourceTable ManifestResourceTable { get { return this.Section39Reader; } }
    internal PairListReader NestedClassTable { get { return this.Section40Reader; } }
    // The other tables the rewrite parses in one pass (ModuleRewriter.LoadTables).
    internal _581 Table06 { get { return this.Section10Reader; } }
    internal RecordSectionReaderB Table07 { get { return this.Section12Reader; } }
    internal OperandMappingTable Table08 { get { return this.Section13Reader; } }
    internal SmallRecord Table10 { get { return this.Section14Reader; } }
    internal ExceptionClauseTable Table11 { get { return this.Section15Reader; } }
    internal ListEntryTable Table12 { get { return this.Section18Reader; } }
    internal OperandTable Table13 { get { return this.Section11Reader; } }
    internal IntPairListSerializer Table14 { get { return this.Section19Reader; } }
    internal RecordTableBuilder Table15 { get { return this.Section21Reader; } }
    internal PairListBlock Table16 { get { return this.Section22Reader; } }
    internal _232 Table17 { get { return this.Section24Reader; } }
    internal SwitchTableSection Table18 { get { return this.Section25Reader; } }
    internal MethodImplTable Table27 { get { return this.Section26Reader; } }

    /// <summary>
    /// Takes the heaps and eight heap sizes from the source, then creates all 40 section readers up
    /// front, each bound to this context.
    /// </summary>
    internal ModuleContext(RewriteContext x)
    {
        this.Source = x;
        this.StringTable = x.strings;
        this.BlobTable = x.sections;
        this.TextTable = x.reader;
        this.heapSize1 = x.metadataRoot.SStart;
        this.heapSize2 = x.metadataRoot.SLength;
        this.heapSize3 = x.metadataRoot.UStart;
        this.heapSize4 = x.metadataRoot.ULength;
        this.heapSize5 = x.metadataRoot.BStart;
        this.heapSize6 = x.metadataRoot.BLength;
        this.heapSize7 = x.metadataRoot.GStart;
        this.heapSize8 = x.metadataRoot.GLength;
        this.Section1Reader = new ModuleTable(this);
        this.Section2Reader = new ByteTripleListSerializer(this);
        this.Section3Reader = new RecordSectionReaderA(this);
        this.Section4Reader = new IntTable(this);
        this.Section5Reader = new PairTableSection(this);
        this.Section6Reader = new MethodPtrTable(this);
        this.Section7Reader = new MethodTable(this);
        this.Section8Reader = new IndexEntryTable(this);
        this.Section9Reader = new OffsetTable(this);
        this.Section10Reader = new _581(this);
        this.Section11Reader = new OperandTable(this);
        this.Section12Reader = new RecordSectionReaderB(this);
        this.Section13Reader = new OperandMappingTable(this);
        this.Section14Reader = new SmallRecord(this);
        this.Section15Reader = new ExceptionClauseTable(this);
        this.Section16Reader = new RecordTable(this);
        this.Section17Reader = new PairTable(this);
        this.Section18Reader = new ListEntryTable(this);
        this.Section19Reader = new IntPairListSerializer(this);
        this.Section20Reader = new IntegerListSerializer(this);
        this.Section21Reader = new RecordTableBuilder(this);
        this.Section22Reader = new PairListBlock(this);
        this.Section23Reader = new ExtendedIndexTable(this);
        this.Section24Reader = new _232(this);
        this.Section25Reader = new SwitchTableSection(this);
        this.Section26Reader = new MethodImplTable(this);
        this.Section27Reader = new ModuleRefList(this);
        this.Section28Reader = new EntryListBlock(this);
        this.Section29Reader = new PackedFlagRecord(this);
        this.Section30Reader = new IndexedPairListSerializer(this);
        this.Section31Reader = new RowTable(this);
        this.Section32Reader = new TypedList(this);
        this.Section33Reader = new TripleSection(this);
        this.Section34Reader = new TypeDefTable(this);
        this.Section35Reader = new ShortRecordTable(this);
        this.Section36Reader = new _572(this);
        this.Section37Reader = new WideRecordTable(this);
        this.Section38Reader = new ExportedTypeTable(this);
        this.Section39Reader = new ManifestResourceTable(this);
        this.Section40Reader = new PairListReader(this);
    }

    /// <summary>
    /// Drops the source and heap references. The section readers still refer to this context.
    /// </summary>
    internal void Release()
    {
        this.Source = null;
        this.StringTable = null;
        this.HeaderInfo = null;
        this.BlobTable = null;
        this.TextTable = null;
    }

    /// <summary>
    /// Gives table number x its row count y and queues it for Layout. Tables are laid out in
    /// number order; the edit-and-continue tables (30, 31) and those above 41 are not read, so
    /// they only matter when they come before a table that is.
    /// </summary>
    internal void _1(int x, int y)
    {
        RecordBase[] byNumber = new RecordBase[] {
            this.Section1Reader, this.Section2Reader, this.Section3Reader, this.Section4Reader, this.Section5Reader,
            this.Section6Reader, this.Section7Reader, this.Section8Reader, this.Section9Reader, this.Section10Reader,
            this.Section11Reader, this.Section12Reader, this.Section13Reader, this.Section14Reader, this.Section15Reader,
            this.Section16Reader, this.Section17Reader, this.Section18Reader, this.Section19Reader, this.Section20Reader,
            this.Section21Reader, this.Section22Reader, this.Section23Reader, this.Section24Reader, this.Section25Reader,
            this.Section26Reader, this.Section27Reader, this.Section28Reader, this.Section29Reader, this.Section30Reader,
            null, null,
            this.Section31Reader, this.Section32Reader, this.Section33Reader, this.Section34Reader, this.Section35Reader,
            this.Section36Reader, this.Section37Reader, this.Section38Reader, this.Section39Reader, this.Section40Reader };
        if (x < byNumber.Length && byNumber[x] != null)
        {
            byNumber[x].Count = y;
            this.tables.Add(byNumber[x]);
        }
    }

    /// <summary>
    /// Bit i of the header mask marks section i as present. For each set bit, from bit 0 upward,
    /// one Int32 row count follows. Mask 0x5 reads two counts, for sections 0 and 2.
    /// </summary>
    internal void ReadSections(ByteReader x)
    {
        this.HeaderInfo = this.Source.tableStream;
        ulong y = this.Source.tableStream.zv;
        for (int @as = 0; @as < 64; @as++)
        {
            // Shift amounts 0 to 63 are valid for a ulong. The mask keeps only bit @as.
            int by = (int)(y >> @as) & 1;
            if (by == 1)
            {
                int @do = x.ReadInt32();
                this._1(@as, @do);
            }
        }
        // Row data starts right after the last count. Each Layout returns the offset where the
        // next table begins, so the list order fixes every table's offset.
        int @if = x.Position;
        for (int @in = 0; @in < this.tables.Count; @in++)
        {
            @if = (this.tables[@in] as RecordBase).Layout(@if);
        }
    }
}
