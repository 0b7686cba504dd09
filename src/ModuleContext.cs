internal partial class ModuleContext
{
    internal ModuleTable Section1Reader;
    internal ByteTripleListSerializer Section2Reader;
    internal RecordSectionReaderA Section3Reader;
    internal IntTable Section4Reader;
    internal PairTableSection Section5Reader;
    internal _444 Section6Reader;
    internal MethodTable Section7Reader;
    internal IndexEntryTable Section8Reader;
    internal _322 Section9Reader;
    internal _581 Section10Reader;
    internal OperandTable Section11Reader;
    internal RecordSectionReaderB Section12Reader;
    internal _330 Section13Reader;
    internal SmallRecord Section14Reader;
    internal ExceptionClauseTable Section15Reader;
    internal RecordTable Section16Reader;
    internal _339 Section17Reader;
    internal ListEntryTable Section18Reader;
    internal IntPairListSerializer Section19Reader;
    internal IntegerListSerializer Section20Reader;
    internal RecordTableBuilder Section21Reader;
    internal PairListBlock Section22Reader;
    internal ExtendedIndexTable Section23Reader;
    internal _232 Section24Reader;
    internal SwitchTableSection Section25Reader;
    internal _456 Section26Reader;
    internal _239 Section27Reader;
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
    internal RangeTable Section38Reader;
    internal ManifestResourceTable Section39Reader;
    internal PairListReader Section40Reader;
    internal RewriteContext Source;
    internal _194 StringTable;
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
    /// <summary>
    /// Takes the heaps and eight heap sizes from the source, then creates all 40 section readers up
    /// front, each bound to this context.
    /// </summary>
    internal ModuleContext(RewriteContext x)
    {
        this.Source = x;
        this.StringTable = x.ua;
        this.BlobTable = x.ue;
        this.TextTable = x.tz;
        this.heapSize1 = x.ug._1();
        this.heapSize2 = x.ug._2();
        this.heapSize3 = x.ug._3();
        this.heapSize4 = x.ug._4();
        this.heapSize5 = x.ug._5();
        this.heapSize6 = x.ug._6();
        this.heapSize7 = x.ug._7();
        this.heapSize8 = x.ug._8();
        this.Section1Reader = new ModuleTable(this);
        this.Section2Reader = new ByteTripleListSerializer(this);
        this.Section3Reader = new RecordSectionReaderA(this);
        this.Section4Reader = new IntTable(this);
        this.Section5Reader = new PairTableSection(this);
        this.Section6Reader = new _444(this);
        this.Section7Reader = new MethodTable(this);
        this.Section8Reader = new IndexEntryTable(this);
        this.Section9Reader = new _322(this);
        this.Section10Reader = new _581(this);
        this.Section11Reader = new OperandTable(this);
        this.Section12Reader = new RecordSectionReaderB(this);
        this.Section13Reader = new _330(this);
        this.Section14Reader = new SmallRecord(this);
        this.Section15Reader = new ExceptionClauseTable(this);
        this.Section16Reader = new RecordTable(this);
        this.Section17Reader = new _339(this);
        this.Section18Reader = new ListEntryTable(this);
        this.Section19Reader = new IntPairListSerializer(this);
        this.Section20Reader = new IntegerListSerializer(this);
        this.Section21Reader = new RecordTableBuilder(this);
        this.Section22Reader = new PairListBlock(this);
        this.Section23Reader = new ExtendedIndexTable(this);
        this.Section24Reader = new _232(this);
        this.Section25Reader = new SwitchTableSection(this);
        this.Section26Reader = new _456(this);
        this.Section27Reader = new _239(this);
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
        this.Section38Reader = new RangeTable(this);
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
    /// Bit i of the header mask marks section i as present. For each set bit, from bit 0 upward,
    /// one Int32 row count follows. Mask 0x5 reads two counts, for sections 0 and 2.
    /// </summary>
    internal void ReadSections(ByteReader x)
    {
        this.HeaderInfo = this.Source.uh;
        ulong y = this.Source.uh.zv;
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
