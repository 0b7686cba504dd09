internal partial class ModuleContext
{
    /// <summary>
    /// One reader per metadata table. Each field name matches the table number SetRowCount assigns
    /// it, even where the reader's class name differs.
    /// </summary>
    internal ModuleTable ModuleReader;
    internal ByteTripleListSerializer TypeRefReader;
    internal RecordSectionReaderA TypeDefReader;
    internal IntTable FieldPtrReader;
    internal PairTableSection FieldReader;
    internal MethodPtrTable MethodPtrReader;
    internal MethodTable MethodReader;
    internal IndexEntryTable ParamPtrReader;
    internal OffsetTable ParamReader;
    internal InterfaceImplTable InterfaceImplReader;
    internal OperandTable MemberRefReader;
    internal RecordSectionReaderB ConstantReader;
    internal OperandMappingTable CustomAttributeReader;
    internal SmallRecord FieldMarshalReader;
    internal ExceptionClauseTable DeclSecurityReader;
    internal RecordTable ClassLayoutReader;
    internal PairTable FieldLayoutReader;
    internal ListEntryTable StandAloneSigReader;
    internal IntPairListSerializer EventMapReader;
    internal IntegerListSerializer EventPtrReader;
    internal RecordTableBuilder EventReader;
    internal PairListBlock PropertyMapReader;
    internal ExtendedIndexTable PropertyPtrReader;
    internal PropertyTable PropertyReader;
    internal SwitchTableSection MethodSemanticsReader;
    internal MethodImplTable MethodImplReader;
    internal ModuleRefList ModuleRefReader;
    internal EntryListBlock TypeSpecReader;
    internal PackedFlagRecord ImplMapReader;
    internal IndexedPairListSerializer FieldRvaReader;
    internal RowTable AssemblyReader;
    internal TypedList AssemblyProcessorReader;
    internal TripleSection AssemblyOSReader;
    internal TypeDefTable AssemblyRefReader;
    internal ShortRecordTable AssemblyRefProcessorReader;
    internal AssemblyRefOSTable AssemblyRefOSReader;
    internal WideRecordTable FileReader;
    internal ExportedTypeTable ExportedTypeReader;
    internal ManifestResourceTable ManifestResourceReader;
    internal PairListReader NestedClassReader;
    /// <summary>
    /// Source supplies the string heap, sections, image reader, heap bounds and table stream
    /// header; Release clears this reference.
    /// </summary>
    internal RewriteContext Source;
    internal StringHeap StringTable;
    /// <summary>
    /// Set by ReadSections, not by the constructor, so it is null until the table stream has been
    /// read and again after Release.
    /// </summary>
    internal TableStreamHeader HeaderInfo;
    internal SegmentTable Sections;
    internal ByteReader Image;
    /// <summary>
    /// Start and length of each heap, copied from source.metadataRoot at construction.
    /// </summary>
    private int stringHeapStart;
    private int stringHeapLength;
    private int userStringHeapStart;
    private int userStringHeapLength;
    private int blobHeapStart;
    private int blobHeapLength;
    private int guidHeapStart;
    private int guidHeapLength;
    /// <summary>
    /// Readers that received a row count, in the order SetRowCount queued them; ReadSections lays
    /// them out in this order.
    /// </summary>
    private System.Collections.ArrayList tables = new System.Collections.ArrayList();
    // The tables under the names the readers use.
    internal ModuleTable Modules { get { return this.ModuleReader; } }
    internal ByteTripleListSerializer TypeRefTable { get { return this.TypeRefReader; } }
    internal RecordSectionReaderA TypeDefTable { get { return this.TypeDefReader; } }
    internal PairTableSection FieldTable { get { return this.FieldReader; } }
    internal MethodTable MethodTable { get { return this.MethodReader; } }
    internal OffsetTable ParamTable { get { return this.ParamReader; } }
    internal OperandTable MemberRefTable { get { return this.MemberRefReader; } }
    internal RecordTable ClassLayoutTable { get { return this.ClassLayoutReader; } }
    internal PairTable FieldLayoutTable { get { return this.FieldLayoutReader; } }
    internal RecordTableBuilder Events { get { return this.EventReader; } }
    internal PropertyTable PropertyTable { get { return this.PropertyReader; } }
    internal ModuleRefList ModuleRefTable { get { return this.ModuleRefReader; } }
    internal EntryListBlock TypeSpecTable { get { return this.TypeSpecReader; } }
    internal PackedFlagRecord ImplMapTable { get { return this.ImplMapReader; } }
    internal RowTable AssemblyTable { get { return this.AssemblyReader; } }
    internal TypeDefTable AssemblyRefTable { get { return this.AssemblyRefReader; } }
    internal ManifestResourceTable ManifestResourceTable { get { return this.ManifestResourceReader; } }
    internal PairListReader NestedClassTable { get { return this.NestedClassReader; } }
    // The other tables the rewrite parses in one pass (ModuleRewriter.LoadTables).
    internal InterfaceImplTable InterfaceImplTable { get { return this.InterfaceImplReader; } }
    internal RecordSectionReaderB ConstantTable { get { return this.ConstantReader; } }
    internal OperandMappingTable CustomAttributeTable { get { return this.CustomAttributeReader; } }
    internal SmallRecord FieldMarshalTable { get { return this.FieldMarshalReader; } }
    internal ExceptionClauseTable DeclSecurityTable { get { return this.DeclSecurityReader; } }
    internal ListEntryTable StandAloneSigTable { get { return this.StandAloneSigReader; } }
    /// <summary>
    /// Second name for the MemberRef reader; it returns the same object as MemberRefTable.
    /// </summary>
    internal OperandTable MemberRefs { get { return this.MemberRefReader; } }
    internal IntPairListSerializer EventMapTable { get { return this.EventMapReader; } }
    /// <summary>
    /// Returns the same object as Events.
    /// </summary>
    internal RecordTableBuilder EventTable { get { return this.EventReader; } }
    internal PairListBlock PropertyMapTable { get { return this.PropertyMapReader; } }
    /// <summary>
    /// Returns the same object as PropertyTable.
    /// </summary>
    internal PropertyTable Properties { get { return this.PropertyReader; } }
    internal SwitchTableSection MethodSemanticsTable { get { return this.MethodSemanticsReader; } }
    internal MethodImplTable MethodImplTable { get { return this.MethodImplReader; } }

    internal ModuleContext(RewriteContext source)
    {
        // Copies the source's shared objects and heap bounds before the readers are created, and
        // each reader receives this context.
        this.Source = source;
        this.StringTable = source.strings;
        this.Sections = source.sections;
        this.Image = source.reader;
        this.stringHeapStart = source.metadataRoot.SStart;
        this.stringHeapLength = source.metadataRoot.SLength;
        this.userStringHeapStart = source.metadataRoot.UStart;
        this.userStringHeapLength = source.metadataRoot.ULength;
        this.blobHeapStart = source.metadataRoot.BStart;
        this.blobHeapLength = source.metadataRoot.BLength;
        this.guidHeapStart = source.metadataRoot.GStart;
        this.guidHeapLength = source.metadataRoot.GLength;
        // Every reader is created here with no row count; only tables whose bit is set in the
        // stream's mask get one through SetRowCount.
        this.ModuleReader = new ModuleTable(this);
        this.TypeRefReader = new ByteTripleListSerializer(this);
        this.TypeDefReader = new RecordSectionReaderA(this);
        this.FieldPtrReader = new IntTable(this);
        this.FieldReader = new PairTableSection(this);
        this.MethodPtrReader = new MethodPtrTable(this);
        this.MethodReader = new MethodTable(this);
        this.ParamPtrReader = new IndexEntryTable(this);
        this.ParamReader = new OffsetTable(this);
        this.InterfaceImplReader = new InterfaceImplTable(this);
        this.MemberRefReader = new OperandTable(this);
        this.ConstantReader = new RecordSectionReaderB(this);
        this.CustomAttributeReader = new OperandMappingTable(this);
        this.FieldMarshalReader = new SmallRecord(this);
        this.DeclSecurityReader = new ExceptionClauseTable(this);
        this.ClassLayoutReader = new RecordTable(this);
        this.FieldLayoutReader = new PairTable(this);
        this.StandAloneSigReader = new ListEntryTable(this);
        this.EventMapReader = new IntPairListSerializer(this);
        this.EventPtrReader = new IntegerListSerializer(this);
        this.EventReader = new RecordTableBuilder(this);
        this.PropertyMapReader = new PairListBlock(this);
        this.PropertyPtrReader = new ExtendedIndexTable(this);
        this.PropertyReader = new PropertyTable(this);
        this.MethodSemanticsReader = new SwitchTableSection(this);
        this.MethodImplReader = new MethodImplTable(this);
        this.ModuleRefReader = new ModuleRefList(this);
        this.TypeSpecReader = new EntryListBlock(this);
        this.ImplMapReader = new PackedFlagRecord(this);
        this.FieldRvaReader = new IndexedPairListSerializer(this);
        this.AssemblyReader = new RowTable(this);
        this.AssemblyProcessorReader = new TypedList(this);
        this.AssemblyOSReader = new TripleSection(this);
        this.AssemblyRefReader = new TypeDefTable(this);
        this.AssemblyRefProcessorReader = new ShortRecordTable(this);
        this.AssemblyRefOSReader = new AssemblyRefOSTable(this);
        this.FileReader = new WideRecordTable(this);
        this.ExportedTypeReader = new ExportedTypeTable(this);
        this.ManifestResourceReader = new ManifestResourceTable(this);
        this.NestedClassReader = new PairListReader(this);
    }

    /// <summary>
    /// Clears the references to source data, while the table readers stay in place. ReadSections
    /// reads Source.tableStream, so it cannot run again after this call.
    /// </summary>
    internal void Release()
    {
        this.Source = null;
        this.StringTable = null;
        this.HeaderInfo = null;
        this.Sections = null;
        this.Image = null;
    }

    /// <summary>
    /// Gives table tableNumber its row count rowCount and queues it for Layout. Tables are laid out in
    /// number order; the edit-and-continue tables (30, 31) and those above 41 are not read, so
    /// they only matter when they come before a table that is.
    /// </summary>
    internal void SetRowCount(int tableNumber, int rowCount)
    {
        // Array position is the table number: 0 is Module through 29 FieldRVA, 30 and 31 are null,
        // and 32 Assembly through 41 NestedClass, 42 slots in all.
        RecordBase[] byNumber = new RecordBase[] {
            this.ModuleReader, this.TypeRefReader, this.TypeDefReader, this.FieldPtrReader, this.FieldReader,
            this.MethodPtrReader, this.MethodReader, this.ParamPtrReader, this.ParamReader, this.InterfaceImplReader,
            this.MemberRefReader, this.ConstantReader, this.CustomAttributeReader, this.FieldMarshalReader, this.DeclSecurityReader,
            this.ClassLayoutReader, this.FieldLayoutReader, this.StandAloneSigReader, this.EventMapReader, this.EventPtrReader,
            this.EventReader, this.PropertyMapReader, this.PropertyPtrReader, this.PropertyReader, this.MethodSemanticsReader,
            this.MethodImplReader, this.ModuleRefReader, this.TypeSpecReader, this.ImplMapReader, this.FieldRvaReader,
            null, null,
            this.AssemblyReader, this.AssemblyProcessorReader, this.AssemblyOSReader, this.AssemblyRefReader, this.AssemblyRefProcessorReader,
            this.AssemblyRefOSReader, this.FileReader, this.ExportedTypeReader, this.ManifestResourceReader, this.NestedClassReader };
        // A number of 42 or more, or one of the two null slots, is ignored. ReadSections has
        // already read that count, so the stream position stays correct.
        if (tableNumber < byNumber.Length && byNumber[tableNumber] != null)
        {
            // Each call appends, so two calls for the same table queue it twice and Layout runs on
            // it twice.
            byNumber[tableNumber].Count = rowCount;
            this.tables.Add(byNumber[tableNumber]);
        }
    }

    internal void ReadSections(ByteReader reader)
    {
        // Stored before any Layout call below runs.
        this.HeaderInfo = this.Source.tableStream;
        // Bit n of this 64-bit mask set means table n is present and has a row count in the
        // stream.
        ulong presentMask = this.Source.tableStream.Valid;
        for (int tableNumber = 0; tableNumber < 64; tableNumber++)
        {
            // Shift amounts 0 to 63 are valid for a ulong. The mask keeps only bit tableNumber.
            int present = (int)(presentMask >> tableNumber) & 1;
            if (present == 1)
            {
                // Row counts follow as one 4-byte value per present table, in increasing table
                // order. For a mask with only bits 0 and 2 set, two counts are read, for Module
                // and then TypeDef.
                int rowCount = reader.ReadInt32();
                this.SetRowCount(tableNumber, rowCount);
            }
        }
        // The table rows begin directly after the last row count.
        int offset = reader.Position;
        for (int index = 0; index < this.tables.Count; index++)
        {
            // Each Layout gets the offset where its table starts and returns the offset after it,
            // so the tables are placed back to back in queue order.
            offset = (this.tables[index] as RecordBase).Layout(offset);
        }
    }
}
