internal partial class ModuleRewriter {
    private RewriteContext context;
    private ModuleContext tables;
    private ByteReader reader;
    private SegmentTable segments;
    private ModuleContext2 module;
    private StringTable names;
    private KnownTypeTable knownTypes;
    private RecordContext records;
    private ByteBlobTable blobs;
    private AttributeTable attributes;
    private LookupTables lookups;
    private bool[] methodMarks;
    private bool[] methodMarks2;
    private int stringsStart;
    private int secondHeapStart;
    private int blobStart;
    private int fourthHeapStart;
    private ModuleTree.TreeNodeItem rootNode;
    private byte currentTable;
    private static string text206;
    private static string text587;
    private static string text848;
    private static string text247;
    private static string text722;
    private static string text14;
    private static string text790;
    private static string text209;
    private static string text777;
    private static string text371;
    private static string text297;
    private static string text773;
    private static string text859;
    private static string text4;
    private static string text752;
    private static string text343;
    private static string text846;
    private static string text393;
    private static string text364;
    private static string text705;
    private static string text443;
    private static string text610;
    private static string text511;
    private static string text560;
    private static string text690;
    private static string text189;
    private static string text835;
    private static string text315;
    private static string text387;
    private static string text365;
    private static string text829;
    private static string text313;
    private static string text421;
    private static string text764;
    private bool[] isNested;
    private static string text752Copy;
    private static string text171;
    private TypeList literalFields;
    private TypeList staticFields;
    private TypeList specialFields;
    private TypeList plainFields;
    private TypeList groupA;
    private TypeList groupB;
    private TypeList groupC;
    private TypeList groupD;
    private static string text30;
    private TypeList groupE;
    private TypeList groupF;
    private TypeList groupG;
    private TypeList groupH;
    private TypeList groupI;
    private TypeList groupJ;
    private TypeList groupK;
    private static string text517;
    private static string text594;
    private static string text95;
    private static string text45;
    private static string text63;
    private ModuleRewriter.OperandState operand;
    private int depth;
    private static string text451;
    private static string text497;
    private static string text106;
    private static string text13;
    private static string text654;
    private static string text679;
    private static string text746;
    private static string text382;
    private static string text558;
    private static string text699;
    private static string text213;
    private static string text470;
    private static string text261;
    private static string text818;
    private static string text27;
    private static string text395;
    private static string text386;
    private static string text824;
    private static string text672;
    private static string text680;
    private static string text91;
    private static string text7;
    private static string text704;
    private int operandCapacity;
    private System.Collections.ArrayList descriptors;
    private System.Collections.ArrayList pendingA;
    private System.Collections.ArrayList pendingB;
    private System.Collections.ArrayList pendingC;
    private System.Collections.ArrayList pendingD;
    private System.Collections.ArrayList[] typeAnnotations;
    private System.Collections.ArrayList[] methodAnnotations;
    private System.Collections.ArrayList[] fieldAnnotations;
    private System.Collections.ArrayList[] paramAnnotations;
    private bool[] hasLayout;
    private static string text696;
    private System.Reflection.Assembly[] references;
    private System.Reflection.Assembly loadedAssembly;
    private System.Reflection.Assembly helperAssembly;
    private System.Type[] refTypes;
    private System.Type[] defTypes;
    private System.Text.StringBuilder builder;
    private System.Reflection.BindingFlags lookupFlags;
    private System.Reflection.CallingConventions callingConvention;
    private static string text586;
    private static string text97;
    private static string text239;
    private string joinedName;
    private static string text681;
    private static CodeWriter writer;
    private static TextBuilderList output;
    private static int lastTypeRef;
    private static ItemCollection items;
    private static ByteReader blobReader;

    static ModuleRewriter()
    {
        text206 = Strings.Text206();
        text587 = Strings.Text587();
        text848 = Strings.Text848();
        text247 = Strings.Text247();
        text722 = Strings.Text722();
        text14 = Strings.Text14();
        text790 = Strings.Text790();
        text209 = Strings.Text209();
        text777 = Strings.Text777();
        text371 = Strings.Text371();
        text297 = Strings.Text297();
        text773 = Strings.Text773();
        text859 = Strings.Text859();
        text4 = Strings.Text4();
        text752 = Strings.Text752();
        text343 = Strings.Text343();
        text846 = Strings.Text846();
        text393 = Strings.Text393();
        text364 = Strings.Text364();
        text705 = Strings.Text705();
        text443 = Strings.Text443();
        text610 = Strings.Text610();
        text511 = Strings.Text511();
        text560 = Strings.Text560();
        text690 = Strings.Text690();
        text189 = Strings.Text189();
        text835 = Strings.Text835();
        text315 = Strings.Text315();
        text387 = Strings.Text387();
        text365 = Strings.Text365();
        text829 = Strings.Text829();
        text313 = Strings.Text313();
        text421 = Strings.Text421();
        text764 = Strings.Text764();
        text752Copy = Strings.Text752();
        text171 = Strings.Text171();
        text30 = Strings.Text30();
        text517 = Strings.Text517();
        text594 = Strings.Text594();
        text95 = Strings.Text95();
        text45 = Strings.Text45();
        text63 = Strings.Text63();
        text451 = Strings.Text451();
        text497 = Strings.Text497();
        text106 = Strings.Text106();
        text13 = Strings.Text13();
        text654 = Strings.Text654();
        text679 = Strings.Text679();
        text746 = Strings.Text746();
        text382 = Strings.Text382();
        text558 = Strings.Text558();
        text699 = Strings.Text699();
        text213 = Strings.Text213();
        text470 = Strings.Text470();
        text261 = Strings.Text261();
        text818 = Strings.Text818();
        text27 = Strings.Text27();
        text395 = Strings.Text395();
        text386 = Strings.Text386();
        text824 = Strings.Text824();
        text672 = Strings.Text672();
        text680 = Strings.Text680();
        text91 = Strings.Text91();
        text7 = Strings.Text7();
        text704 = Strings.Text704();
        text696 = Strings.Text696();
        text586 = Strings.Text586();
        text97 = Strings.Text97();
        text239 = Strings.Text239();
        text681 = Strings.Text681();
        items = new ItemCollection();
        blobReader = new ByteReader();
        writer = new CodeWriter();
        writer.Begin();
        output = writer.GetOutput();
    }

    internal ModuleRewriter(RewriteContext x, ModuleContext2 y)
    {
        literalFields = new TypeList();
        staticFields = new TypeList();
        specialFields = new TypeList();
        plainFields = new TypeList();
        groupA = new TypeList();
        groupB = new TypeList();
        groupC = new TypeList();
        groupD = new TypeList();
        groupE = new TypeList();
        groupF = new TypeList();
        groupG = new TypeList();
        groupH = new TypeList();
        groupI = new TypeList();
        groupJ = new TypeList();
        groupK = new TypeList();
        operand = new OperandState();
        operandCache = new ExportEntry[100];
        operandCapacity = 100;
        builder = new System.Text.StringBuilder();
        lookupFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty;
        callingConvention = System.Reflection.CallingConventions.Standard;
        joinedName = Strings.Text206() + SyntaxTokens.SyntaxToken13 + Strings.Text171();

        context = x;
        tables = x.Tables;
        reader = x.Reader;
        segments = x.Segments;
        module = y;
        names = y.stringTable;
        knownTypes = y.options;
        records = y.symbols;
        blobs = records.Blobs;
        attributes = records.Attributes;
        lookups = new LookupTables();

        stringsStart = x.Heaps.SStart;
        secondHeapStart = x.Heaps.UStart;
        blobStart = x.Heaps.BStart;
        fourthHeapStart = x.Heaps.GStart;
    }

    internal ModuleTree.TreeNodeItem Rewrite()
    {
        this.LoadTables();
        this.ReadHeaps();
        this.ResolveNames();
        this.ApplyLookupFlags();
        this.ReadTypeSpecs();
        this.BuildNamespaceTree();
        this.BuildFieldNodes();
        this.BuildMethodNodes();
        this.BuildPropertyNodes();
        this.ResolveSpecialMembers();
        this.PruneTree();
        this.LinkMembers();
        this.ReadMethodBodies();
        this.ReadConstants();
        this.ReadCustomAttributes();
        this.ReadAnnotations();
        this.ReadSignatures();
        this.ReadManifestResources();
        this.rootNode = TreeBuilder.Build(module);
        this.ResolveWithReflection();
        this.FinishTypes();
        this.FinishTree();
        return this.rootNode;
    }

    private void LoadTables()
    {
        tables.TypeDefTable.ReadTable(records.TypeDefs, reader, lookups);
        tables.TypeRefTable.ReadInto(records.TypeRefs, reader);
        tables.FieldTable.Build(records.Fields, reader, lookups);
        tables.MethodTable.ReadEntries(records.Methods, reader, lookups);
        tables.ParamTable.LoadFlags(records.Params, reader, lookups);
        tables.AssemblyRefTable.ReadEntries(records.AssemblyRefs, reader);
        tables.NestedClassTable.WriteTo(reader);
        tables.Table06.WriteTo(reader);
        tables.Table07.WriteTo(reader);
        tables.Table08.WriteTo(reader);
        tables.TypeSpecTable.WriteTo(reader);
        tables.Table10.WriteTo(reader);
        tables.Table11.WriteTo(reader);
        tables.Table12.WriteTo(reader);
        tables.Table13.WriteTo(reader);
        tables.Table14.WriteTo(reader);
        tables.Table15.WriteTo(reader);
        tables.Table16.WriteTo(reader);
        tables.Table17.WriteTo(reader);
        tables.Table18.WriteTo(reader);
        tables.ClassLayoutTable.WriteTo(reader);
        tables.FieldLayoutTable.WriteTo(reader);
        tables.ImplMapTable.WriteTo(reader);
        tables.ModuleRefTable.WriteTo(reader);
        tables.ManifestResourceTable.WriteTo(reader);
        tables.AssemblyTable.WriteTo(reader);
        tables.Table27.WriteTo(reader);
        methodMarks = new bool[records.Methods.entries.Count];
        methodMarks2 = new bool[records.Methods.entries.Count];
        clauses = new ExceptionClause[records.Methods.entries.Count];
        this.importSlots = new ImportSlot[tables.Table13.Entries.Count];
        this.exportSlots = new ImportSlot[tables.Table15.Entries.Count];
    }

    private void ResolveNames()
    {
        this.ResolveTypeRefNames();
        this.ResolveTypeDefNames();
        this.ResolveFieldNames();
        this.ResolveMethodNames();
        this.ResolveParamNames();
        this.ResolveAssemblyRefNames();
        records.Namespaces.BuildIndices();
        records.Namespaces.AllocateMarks();
    }

    private string ReadString(int x)
    {
        reader.SetPosition(stringsStart + x);
        return reader.ReadCString();
    }

    private int ReadName(int x)
    {
        reader.SetPosition(stringsStart + x);
        return names.Intern(reader.ReadCString());
    }

    private int InternShortName(ref string x)
    {
        int num = x.Length - 2;
        while (num >= 0)
        {
            if (x[num] == '.')
            {
                break;
            }
            num--;
        }
        if (num > 0)
        {
            x = x.Substring(num + 1, x.Length - num - 1);
        }
        return names.Intern(x);
    }

    private int InternMemberName(ref string x)
    {
        if (x != text517 && x != text594)
        {
            int num = x.Length - 2;
            while (num >= 0)
            {
                if (x[num] == '.')
                {
                    break;
                }
                num--;
            }
            if (num > 0)
            {
                x = x.Substring(num + 1, x.Length - num - 1);
            }
        }
        return names.Intern(x);
    }

    private void ResolveTypeRefNames()
    {
        this.currentTable = 1;
        System.Collections.ArrayList rows = records.TypeRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TypeRefTable.TypeRefRow typeRef = rows[i] as TypeRefTable.TypeRefRow;
            string x = this.ReadString(typeRef.NameIndex);
            string x2 = this.ReadString(typeRef.NamespaceIndex);
            this.RegisterKnownType(i, x, x2);
            typeRef.NameIndex = names.Intern(x);
            typeRef.NamespaceIndex = records.Namespaces.GetOrAddIndex(x2, false);
        }
    }

    private void ResolveTypeDefNames()
    {
        this.currentTable = 2;
        bool isCoreLibrary = module.isSystemModule;
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
            string x = this.ReadString(typeRow.NameIndex);
            string x2 = this.ReadString(typeRow.Slot);
            if (isCoreLibrary)
            {
                this.RegisterKnownType(i, x, x2);
            }
            typeRow.NameIndex = names.Intern(x);
            typeRow.Slot = records.Namespaces.GetOrAddIndex(x2, true);
        }
    }

    private void RegisterKnownType(int x, string y, string ad)
    {
        char z = y[0];
        switch (z)
        {
            case 'B':
                if (y == text777 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)15, Keywords.BoolTypeName);
                }
                else if (y == text371 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)18, Keywords.ByteTypeName);
                }
                break;
            case 'C':
                if (y == text209 && ad == text206)
                {
                    knownTypes.EndIndex = x;
                }
                else if (y == text297 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)16, Keywords.CharTypeName);
                }
                break;
            case 'D':
                if (y == text790 && ad == text206)
                {
                    knownTypes.StartIndex = x;
                }
                else if (y == text773 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)26, Keywords.DoubleTypeName);
                }
                else if (y == text859 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)43, Keywords.Keyword024);
                    knownTypes.ExtraIndex = x;
                    knownTypes.ExtraSeed = NodeUtil.MakeKey(this.currentTable, x);
                }
                else if (y == text365 && ad == text387)
                {
                    knownTypes.TailIndex = x;
                }
                break;
            case 'E':
                if (y == text4 && ad == text206)
                {
                    knownTypes.ChildIndex = x;
                }
                break;
            case 'I':
                if (y == text247 && ad == text206)
                {
                    knownTypes.FirstIndex = x;
                }
                else if (y == text722 && ad == text587)
                {
                    knownTypes.LastIndex = x;
                }
                else if (y == text846 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)21, Keywords.IntTypeName);
                }
                else if (y == text343 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)19, Keywords.ShortTypeName);
                }
                else if (y == text393 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)23, Keywords.LongTypeName);
                }
                break;
            case 'M':
                if (y == text171 && ad == text206)
                {
                    knownTypes.PrevIndex = x;
                }
                else if (y == text14 && ad == text848)
                {
                    knownTypes.RootIndex = x;
                }
                break;
            case 'O':
                if (y == text364 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)28, Keywords.ObjectTypeName);
                    knownTypes.AltIndex = x;
                    knownTypes.AltSeed = NodeUtil.MakeKey(this.currentTable, x);
                }
                break;
            case 'R':
                if (y == text315 && ad == text835)
                {
                    knownTypes.MidIndex = x;
                }
                break;
            case 'S':
                if (y == text705 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)27, Keywords.StringTypeName);
                    knownTypes.HeaderIndex = x;
                }
                else if (y == text443 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)25, Keywords.FloatTypeName);
                }
                else if (y == text610 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)17, Keywords.SByteTypeName);
                }
                break;
            case 'T':
                if (y == text189 && ad == text206)
                {
                    knownTypes.ParentIndex = x;
                }
                break;
            case 'U':
                if (y == text560 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)22, Keywords.UIntTypeName);
                }
                else if (y == text511 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)20, Keywords.UShortTypeName);
                }
                else if (y == text690 && ad == text206)
                {
                    knownTypes.Add(this.currentTable, x, (Token)24, Keywords.ULongTypeName);
                }
                break;
            case 'V':
                if (y == text752 && ad == text206)
                {
                    knownTypes.NextIndex = x;
                }
                break;
        }
    }

    private void ResolveFieldNames()
    {
        System.Collections.ArrayList rows = records.Fields.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            Layout.FieldRow field = rows[i] as Layout.FieldRow;
            field.NameIndex = this.ReadName(field.NameIndex);
        }
    }

    private void ResolveMethodNames()
    {
        System.Collections.ArrayList rows = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryTable.EntryRecord method = rows[i] as EntryTable.EntryRecord;
            string x = this.ReadString(method.ResourceId);
            char c = x[0];
            if (c == '.' && x == text517)
            {
                method.MarkFlag32768();
            }
            method.ResourceId = this.InternMemberName(ref x);
        }
    }

    private void ResolveParamNames()
    {
        System.Collections.ArrayList rows = records.Params.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            FlagRecordCollection.FlagRecord param = rows[i] as FlagRecordCollection.FlagRecord;
            param.Offset = this.ReadName(param.Offset);
        }
    }

    private void ResolveAssemblyRefNames()
    {
        System.Collections.ArrayList rows = records.AssemblyRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            ProjectData.ReferenceInfo reference = rows[i] as ProjectData.ReferenceInfo;
            reference.Id = this.ReadName(reference.Id);
        }
    }

    private void ApplyLookupFlags()
    {
        records.Methods.ApplyFlags(lookups);
        records.Fields.ApplyFlags(lookups);
        records.TypeDefs.ApplyFlags(lookups);
    }

    private void ReadTypeSpecs()
    {
        System.Collections.ArrayList rows = tables.TypeSpecTable.Entries;
        System.Collections.ArrayList signatures = records.Signatures.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryListBlock.EntryItem item = rows[i] as EntryListBlock.EntryItem;
            reader.SetPosition(blobStart + item.Index);
            int num = this.ReadCompressed();
            ByteRecordStore.ByteRecord record = new ByteRecordStore.ByteRecord();
            record.Bytes = reader.ReadBytes(num);
            signatures.Add(record);
        }
    }

    private void BuildNamespaceTree()
    {
        this.AddNamespaceNodes();
        this.MarkNestedTypes();
        this.AddTopLevelTypes();
        this.AddNestedTypes();
        module.Children.SortItems();
        module.Children.SetAllExpanded(true);
    }

    private void AddNamespaceNodes()
    {
        System.Collections.ArrayList rows = records.Namespaces.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            StringPool.StringEntry entry = rows[i] as StringPool.StringEntry;
            ObjectLinkNode temp = new ObjectLinkNode();
            temp.Parent = module;
            temp.Target = entry;
            module.Children.Add(temp);
            entry.Node = temp;
        }
    }

    private void MarkNestedTypes()
    {
        System.Collections.ArrayList rows = tables.NestedClassTable.Entries;
        this.isNested = new bool[records.TypeDefs.entries.Count];
        for (int i = 1; i < rows.Count; i++)
        {
            PairListReader.Span pair = rows[i] as PairListReader.Span;
            this.isNested[pair.Start] = true;
        }
    }

    private void AddTopLevelTypes()
    {
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            if (!this.isNested[i])
            {
                TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
                StringPool.StringEntry entry = records.Namespaces.entries[typeRow.Slot] as StringPool.StringEntry;
                TreeItem x = this.CreateTypeNode(typeRow, false);
                this.AttachNode(entry.Node, x);
            }
        }
        this.isNested = null;
    }

    private void AddNestedTypes()
    {
        System.Collections.ArrayList pairs = tables.NestedClassTable.Entries;
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        bool[] array = new bool[pairs.Count];
        bool flag;
        do
        {
            flag = false;
            for (int i = 1; i < pairs.Count; i++)
            {
                if (!array[i])
                {
                    PairListReader.Span pair = pairs[i] as PairListReader.Span;
                    TableBuilder.MethodEntry typeRow = rows[pair.End] as TableBuilder.MethodEntry;
                    TreeItem x = typeRow.Node;
                    if (x != null)
                    {
                        TreeItem x2 = this.CreateTypeNode(rows[pair.Start] as TableBuilder.MethodEntry, true);
                        this.AttachNode(x, x2);
                        array[i] = true;
                    }
                    else
                    {
                        flag = true;
                    }
                }
            }
        }
        while (flag);
    }

    private void AttachNode(TreeItem x, TreeItem y)
    {
        y.Parent = x;
        x.Children.Add(y);
    }

    private void BuildFieldNodes()
    {
        TableBuilder.MethodEntry typeRow = null;
        TableBuilder.MethodEntry nextRow = null;
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        System.Collections.ArrayList fields = records.Fields.entries;
        int num = rows.Count - 1;
        for (int i = 1; i < rows.Count; i++)
        {
            if (i == 1)
            {
                typeRow = (rows[i] as TableBuilder.MethodEntry);
            }
            int fieldStart = typeRow.ExtraB;
            int num2;
            if (i < num)
            {
                nextRow = (rows[i + 1] as TableBuilder.MethodEntry);
                num2 = nextRow.ExtraB - fieldStart;
            }
            else
            {
                num2 = fields.Count - fieldStart;
            }
            if (num2 > 0)
            {
                TreeItem typeNode = typeRow.Node;
                TypeList children = typeNode.Children;
                for (int j = 0; j < num2; j++)
                {
                    Layout.FieldRow field = fields[fieldStart + j] as Layout.FieldRow;
                    SymbolElement item;
                    if (field.IsLiteral())
                    {
                        item = new ArrayElement();
                        this.literalFields.Add(item);
                    }
                    else if (field.IsStaticField())
                    {
                        item = new PointerElement();
                        this.staticFields.Add(item);
                    }
                    else if (field.IsSpecial())
                    {
                        item = new RefElement();
                        this.specialFields.Add(item);
                    }
                    else
                    {
                        item = new SymbolElement();
                        this.plainFields.Add(item);
                    }
                    item.Element = field;
                    item.Parent = typeNode;
                    field.Node = item;
                }
                if (this.literalFields.Count() > 0)
                {
                    if (!typeNode.IsEditable)
                    {
                        this.literalFields.SortItems();
                    }
                    children.AddRange(this.literalFields);
                    this.literalFields.Clear();
                }
                if (this.staticFields.Count() > 0)
                {
                    this.staticFields.SortItems();
                    children.AddRange(this.staticFields);
                    this.staticFields.Clear();
                }
                if (this.plainFields.Count() > 0)
                {
                    this.plainFields.SortItems();
                    children.AddRange(this.plainFields);
                    this.plainFields.Clear();
                }
                if (this.specialFields.Count() > 0)
                {
                    this.specialFields.SortItems();
                    children.AddRange(this.specialFields);
                    this.specialFields.Clear();
                }
            }
            typeRow.SmallTagB = (short)num2;
            typeRow = nextRow;
        }
    }

    private ModelNode CreateMethodNode(EntryTable.EntryRecord x, TreeItem y)
    {
        ModelNode temp = new ModelNode();
        temp.Parent = y;
        temp.Definition = x;
        x.Node = temp;
        return temp;
    }

    private SizeKind GetSizeKind(ushort x)
    {
        switch (x)
        {
            case 1:
                return SizeKind.Size1;
            case 2:
                return SizeKind.Size2;
            case 8:
                return SizeKind.Size8;
            case 16:
                return SizeKind.Size16;
            default:
                return SizeKind.Other;
        }
    }

    private void SetImportSlot(int x, TreeItem y, BindingKind ad)
    {
        this.importSlots[x].Node = y;
        this.importSlots[x].Binding = ad;
    }

    private void ResolveSpecialMembers()
    {
        this.ResolveImportSlots();
        if (module.isSystemModule)
        {
            this.FindSpecialMembers();
        }
    }

    private void FindSpecialMembers()
    {
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        System.Collections.ArrayList methods = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            if (i == knownTypes.ParentIndex || i == knownTypes.StartIndex || i == knownTypes.RootIndex || i == knownTypes.MidIndex)
            {
                TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
                int methodStart = typeRow.ExtraC;
                for (int j = 0; j < typeRow.SmallTagC; j++)
                {
                    int index = methodStart + j;
                    EntryTable.EntryRecord method = methods[index] as EntryTable.EntryRecord;
                    string text = names.GetAt(method.ResourceId);
                    char c = text[0];
                    switch (c)
                    {
                        case 'D':
                        case 'F':
                        case 'H':
                            continue;
                        case 'C':
                            if (i != knownTypes.StartIndex || !(text == text27))
                            {
                                continue;
                            }
                            knownTypes.HeaderSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'E':
                            if (i != knownTypes.RootIndex)
                            {
                                continue;
                            }
                            if (text == text382)
                            {
                                knownTypes.StartSeed = NodeUtil.MakeKey(6, index);
                                continue;
                            }
                            if (!(text == text558))
                            {
                                continue;
                            }
                            knownTypes.EndSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'G':
                            if (i != knownTypes.ParentIndex || !(text == text91))
                            {
                                continue;
                            }
                            knownTypes.FinalSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'I':
                            if (i != knownTypes.MidIndex || !(text == text680))
                            {
                                continue;
                            }
                            knownTypes.MidSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'R':
                            if (i == knownTypes.StartIndex && text == text395)
                            {
                                knownTypes.ParentSeed = NodeUtil.MakeKey(6, index);
                            }
                            continue;
                    }
                    if (c == 'g' && text.Length > 4 && text.Substring(0, 4) == text13 && i == knownTypes.HeaderIndex && text == text672)
                    {
                        knownTypes.TailSeed = NodeUtil.MakeKey(6, index);
                    }
                }
            }
        }
    }

    private void PruneTree()
    {
        this.RemoveEmptyNamespaces();
        this.CleanUnnamedNamespace();
        this.RemoveEnumValueFields();
    }

    private void RemoveEmptyNamespaces()
    {
        TypeList x = module.Children;
        bool flag;
        do
        {
            flag = false;
            for (int i = 0; i < x.Count(); i++)
            {
                TreeItem y = x.GetItem(i);
                if (y.Children.Count() == 0)
                {
                    x.Remove(y);
                    flag = true;
                    break;
                }
            }
        }
        while (flag);
    }

    private void CleanUnnamedNamespace()
    {
        TypeList x = module.Children;
        for (int i = 0; i < x.Count(); i++)
        {
            TreeItem x2 = x.GetItem(i);
            if (x2.Name == "")
            {
                TypeList children = x2.Children;
                bool flag;
                do
                {
                    flag = false;
                    for (int j = 0; j < children.Count(); j++)
                    {
                        TreeItem x3 = children.GetItem(j);
                        char c = x3.Name[0];
                        if (!char.IsLetter(c) && c != '_')
                        {
                            children.Remove(x3);
                            flag = true;
                            break;
                        }
                    }
                }
                while (flag);
                if (children.Count() == 0)
                {
                    x.Remove(x2);
                }
                else
                {
                    x2.Name = text45;
                }
            }
        }
    }

    private void RemoveEnumValueFields()
    {
        this.RemoveValueFields(module, false);
    }

    private void RemoveValueFields(TreeItem x, bool y)
    {
        TypeList children = x.Children;
        for (int i = 0; i < children.Count(); i++)
        {
            TreeItem x2 = children.GetItem(i);
            if (y && x2.Name == text63)
            {
                children.Remove(x2);
                return;
            }
            this.RemoveValueFields(x2, x2 is FieldNode);
        }
    }

    private int ReadCompressed()
    {
        byte v = reader.ReadByte();
        if ((v & 128) == 0)
        {
            return (int)v;
        }
        byte b = reader.ReadByte();
        if ((v & 64) == 0)
        {
            v &= 63;
            return (int)(v << 8) + (int)b;
        }
        byte b2 = reader.ReadByte();
        byte b3 = reader.ReadByte();
        v &= 31;
        return (int)(v << 24) + (int)(b << 16) + (int)(b2 << 8) + (int)b3;
    }

    private ElementType GetElementType(byte x)
    {
        switch (x)
        {
            case 0:
                return ElementType.End;
            case 1:
                return ElementType.Void;
            case 2:
                return ElementType.Boolean;
            case 3:
                return ElementType.Char;
            case 4:
                return ElementType.Int8;
            case 5:
                return ElementType.UInt8;
            case 6:
                return ElementType.Int16;
            case 7:
                return ElementType.UInt16;
            case 8:
                return ElementType.Int32;
            case 9:
                return ElementType.UInt32;
            case 10:
                return ElementType.Int64;
            case 11:
                return ElementType.UInt64;
            case 12:
                return ElementType.Single;
            case 13:
                return ElementType.Double;
            case 14:
                return ElementType.String;
            case 15:
                return ElementType.Ptr;
            case 16:
                return ElementType.ByRef;
            case 17:
                return ElementType.ValueType;
            case 18:
                return ElementType.Class;
            case 20:
                return ElementType.Array;
            case 22:
                return ElementType.TypedByRef;
            case 24:
                return ElementType.IntPtr;
            case 25:
                return ElementType.UIntPtr;
            case 27:
                return ElementType.FnPtr;
            case 28:
                return ElementType.Object;
            case 29:
                return ElementType.SzArray;
            case 31:
                return ElementType.CModReqd;
            case 32:
                return ElementType.CModOpt;
            case 33:
                return ElementType.Internal;
            case 64:
                return ElementType.Modifier;
            case 65:
                return ElementType.Sentinel;
            case 69:
                return ElementType.Pinned;
            default:
                return ElementType.Invalid;
        }
    }

    private void ReadTypeDefOrRef()
    {
        int num = this.ReadCompressed();
        int num2 = num & 3;
        num >>= 2;
        if (num2 == 0)
        {
            this.pendingKind = Token.DefinedTypeName;
            this.operand.kind = Token.DefinedType;
            this.operand.argument = num;
            return;
        }
        if (num2 == 1)
        {
            this.pendingKind = Token.ReferencedTypeName;
            this.operand.kind = Token.ReferencedType;
            this.operand.argument = num;
            return;
        }
        if (num2 != 2)
        {
            throw new SignatureException();
        }
        this.operand.kind = Token.SpecType;
        this.operand.argument = num;
    }

    private void ReadRepeated()
    {
        this.operand.repeatCount += 1;
        this.ReadModifiedType();
    }

    private void ReadUnaligned()
    {
        this.operand.hasUnaligned = true;
        this.ReadModifiedType();
    }

    private void ReadVolatile()
    {
        this.operand.hasVolatile = true;
        this.ReadModifiedType();
    }

    private void ReadTypeArgument()
    {
        this.depth = 0;
        this.pendingKind = Token.Unknown;
        reader.Skip(-1);
        int start = reader.Position;
        byte b = reader.ReadByte();
        if (b == 20)
        {
            this.ReadArrayShape();
        }
        if (b == 29)
        {
            this.ReadVector();
        }
        if (this.depth == 1)
        {
            this.operand.kind = this.pendingKind;
            return;
        }
        this.operand.kind = Token.RawSignature;
        this.operand.rawBytes = reader.PeekBytes(start, reader.Position - start);
    }

    private void ReadVector()
    {
        this.depth++;
        this.ReadElementType();
    }

    private void ReadArrayShape()
    {
        this.depth += 2;
        this.ReadElementType();
        this.ReadCompressed();
        int num = this.ReadCompressed();
        for (int i = 0; i < num; i++)
        {
            this.ReadCompressed();
        }
        int num2 = this.ReadCompressed();
        for (int j = 0; j < num2; j++)
        {
            this.ReadCompressed();
        }
    }

    private void LinkMembers()
    {
        this.LinkOverrides();
        this.LinkProperties();
        this.LinkEvents();
    }

    private void ReadMethodBodies()
    {
        System.Collections.ArrayList rows = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryTable.EntryRecord method = rows[i] as EntryTable.EntryRecord;
            try
            {
                int num = segments.Translate(lookups.Offsets[i]);
                if (num == -1)
                {
                    method.SetSource(LoadStatus.NoBody);
                }
                else
                {
                    reader.SetPosition(num);
                    byte b = reader.ReadByte();
                    if ((b & 3) == 2)
                    {
                        int size = (int)(b >> 2);
                        method.Payload = reader.ReadBytes(size);
                        method.Extent = attributes.entries.Count;
                    }
                    else
                    {
                        bool flag = (b & 8) != 0;
                        reader.Position += 3;
                        int size2 = reader.ReadInt32();
                        int num2 = reader.ReadInt32() & 16777215;
                        method.Payload = reader.ReadBytes(size2);
                        if (flag)
                        {
                            try
                            {
                                this.ReadExceptionClauses(method, size2);
                            }
                            catch (LoadException ex)
                            {
                                method.SetSource(ex.Status);
                            }
                        }
                        if (num2 > 0)
                        {
                            this.ReadLocals(method, num2);
                        }
                    }
                    try
                    {
                        this.DecodeBody(method.Payload);
                    }
                    catch (LoadException ex2)
                    {
                        method.SetSource(ex2.Status);
                    }
                    catch
                    {
                        method.SetSource(LoadStatus.DecodeFailed);
                    }
                }
            }
            catch
            {
                method.SetSource(LoadStatus.ReadFailed);
            }
        }
    }

    private void ReadExceptionClauses(EntryTable.EntryRecord x, int y)
    {
        int num = y % 4;
        if (num != 0)
        {
            for (int i = 0; i < 4 - num; i++)
            {
                reader.ReadByte();
            }
        }
        bool flag = true;
        RangeTable clauseTable = records.Clauses;
        x.Limit = clauseTable.entries.Count;
        while (flag)
        {
            byte b = reader.ReadByte();
            flag = ((b & 128) != 0);
            if ((b & 64) == 0)
            {
                int num2 = ((int)reader.ReadByte() - 4) / 12;
                reader.ReadInt16();
                while (num2 > 0)
                {
                    ushort clauseFlags = reader.ReadUInt16();
                    ushort tryOffset = reader.ReadUInt16();
                    byte tryLength = reader.ReadByte();
                    ushort handlerOffset = reader.ReadUInt16();
                    byte handlerLength = reader.ReadByte();
                    uint classToken = reader.ReadUInt32();
                    clauseTable.Add(x, clauseFlags, tryOffset, tryLength, handlerOffset, handlerLength, classToken);
                    num2--;
                }
            }
            else
            {
                int num2 = (int)reader.ReadByte();
                num2 += ((int)reader.ReadByte() << 8);
                num2 += ((int)reader.ReadByte() << 16);
                num2 = (num2 - 4) / 24;
                while (num2 > 0)
                {
                    uint clauseFlags2 = reader.ReadUInt32();
                    int num3 = reader.ReadInt32();
                    int num4 = reader.ReadInt32();
                    int num5 = reader.ReadInt32();
                    int num6 = reader.ReadInt32();
                    uint classToken = reader.ReadUInt32();
                    clauseTable.Add(x, clauseFlags2, num3, num4, num5, num6, classToken);
                    num2--;
                }
            }
        }
        x.Rank = (short)(clauseTable.entries.Count - x.Limit);
    }

    private Token GetConstantToken(byte x)
    {
        switch (x)
        {
            case 2:
                return Token.BooleanValue;
            case 3:
                return Token.CharValue;
            case 4:
                return Token.SByteValue;
            case 5:
                return Token.ByteValue;
            case 6:
                return Token.Int16Value;
            case 7:
                return Token.UInt16Value;
            case 8:
                return Token.Int32Value;
            case 9:
                return Token.UInt32Value;
            case 10:
                return Token.Int64Value;
            case 11:
                return Token.UInt64Value;
            case 12:
                return Token.SingleValue;
            case 13:
                return Token.DoubleValue;
            case 14:
                return Token.StringValue;
            case 18:
                return Token.NullValue;
            default:
                return Token.Unknown;
        }
    }

    private void ReadAnnotations()
    {
        this.descriptors = records.Descriptors.entries;
        this.ReadAssemblyInfo();
        this.ReadMarshalInfo();
        this.ReadLayouts();
        this.AddMarshalAnnotations();
        this.ReadSecurity();
    }

    private void ReadAssemblyInfo()
    {
        System.Collections.ArrayList rows = tables.AssemblyTable.Entries;
        if (rows.Count > 1)
        {
            RowTable.RowRecord assembly = rows[1] as RowTable.RowRecord;
            AssemblyInfo info = module.resources;
            info.HashAlgorithm = assembly.HashAlgId;
            info.MajorVersion = assembly.MajorVersion;
            info.MinorVersion = assembly.MinorVersion;
            info.BuildNumber = assembly.BuildNumber;
            info.NameIndex = this.ReadName(assembly.Name);
        }
    }

    private void AddMarshalAnnotations()
    {
        System.Collections.ArrayList rows = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryTable.EntryRecord method = rows[i] as EntryTable.EntryRecord;
            if (method.IsInternalCall())
            {
                AnnotationList.Annotation y = new AnnotationList.Annotation();
                y.Kind = AnnotationKind.Marshal;
                if (this.methodAnnotations[i] == null)
                {
                    this.methodAnnotations[i] = new System.Collections.ArrayList();
                }
                this.methodAnnotations[i].Add(y);
            }
        }
    }

    private void ReadLayouts()
    {
        this.hasLayout = new bool[records.TypeDefs.entries.Count];
        this.AddParamAnnotations();
        this.ReadClassLayouts();
        this.ReadFieldRvas();
        this.ReadFieldLayouts();
        this.ReadFieldMarshal();
        this.ReadImplMaps();
    }

    private void AddParamAnnotations()
    {
        ushort[] flagsArray = lookups.Weights;
        System.Collections.ArrayList rows = records.Params.entries;
        for (int i = 1; i < flagsArray.Length; i++)
        {
            ushort num = flagsArray[i];
            if ((num & 1) != 0)
            {
                AnnotationList.Annotation y = new AnnotationList.Annotation();
                y.Kind = AnnotationKind.TypeSpec;
                if (this.paramAnnotations[i] == null)
                {
                    this.paramAnnotations[i] = new System.Collections.ArrayList();
                }
                this.paramAnnotations[i].Add(y);
            }
            if ((num & 2) != 0)
            {
                FlagRecordCollection.FlagRecord param = rows[i] as FlagRecordCollection.FlagRecord;
                if (param.HasFirstFlag())
                {
                    param.Flags |= 2;
                }
                else
                {
                    AnnotationList.Annotation y2 = new AnnotationList.Annotation();
                    y2.Kind = AnnotationKind.MethodSignature;
                    if (this.paramAnnotations[i] == null)
                    {
                        this.paramAnnotations[i] = new System.Collections.ArrayList();
                    }
                    this.paramAnnotations[i].Add(y2);
                }
            }
        }
    }

    private CharSetKind GetCharSet(uint x)
    {
        uint num = (x & 196608u) >> 16;
        if (num == 1u)
        {
            return CharSetKind.Unicode;
        }
        if (num != 2u)
        {
            return CharSetKind.Ansi;
        }
        return CharSetKind.Auto;
    }

    private AnnotationList.Annotation CreateLayoutAnnotation()
    {
        return new AnnotationList.Annotation
        {
            Kind = AnnotationKind.UnmanagedBlob,
            Index = records.Layouts.entries.Count
        };
    }

    private void ReadClassLayouts()
    {
        uint[] flagsArray = lookups.Checksums;
        System.Collections.ArrayList rows = tables.ClassLayoutTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            RecordTable.RecordEntry layout = rows[i] as RecordTable.RecordEntry;
            LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
            entry.Kind = 0;
            entry.Value = layout.Offset;
            entry.Extra = layout.Flags;
            int typeIndex = layout.Value;
            this.hasLayout[typeIndex] = true;
            uint num = flagsArray[typeIndex];
            if ((num & 8u) != 0u)
            {
                entry.LayoutKind = 2;
            }
            else if ((num & 16u) != 0u)
            {
                entry.LayoutKind = 1;
            }
            else
            {
                entry.LayoutKind = 0;
            }
            entry.CharSet = this.GetCharSet(num);
            AnnotationList.Annotation y = this.CreateLayoutAnnotation();
            if (this.typeAnnotations[typeIndex] == null)
            {
                this.typeAnnotations[typeIndex] = new System.Collections.ArrayList();
            }
            this.typeAnnotations[typeIndex].Add(y);
            records.Layouts.entries.Add(entry);
        }
    }

    private void ReadFieldLayouts()
    {
        System.Collections.ArrayList rows = tables.FieldLayoutTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            PairTable.Pair pair = rows[i] as PairTable.Pair;
            LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
            entry.Kind = 1;
            entry.Value = pair.firstValue;
            AnnotationList.Annotation y = this.CreateLayoutAnnotation();
            int fieldIndex = pair.secondValue;
            if (this.fieldAnnotations[fieldIndex] == null)
            {
                this.fieldAnnotations[fieldIndex] = new System.Collections.ArrayList();
            }
            this.fieldAnnotations[fieldIndex].Add(y);
            records.Layouts.entries.Add(entry);
        }
    }

    private void ReadImplMaps()
    {
        System.Collections.ArrayList rows = tables.ImplMapTable.Entries;
        System.Collections.ArrayList moduleRefs = tables.ModuleRefTable.Entries;
        System.Collections.ArrayList methods = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            PackedFlagRecord.FlagEntry import = rows[i] as PackedFlagRecord.FlagEntry;
            LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
            entry.Kind = 3;
            ModuleRefList.ModuleRefRow moduleRef = moduleRefs[import.Length] as ModuleRefList.ModuleRefRow;
            entry.Value = this.ReadName(moduleRef.NameOffset);
            string text = this.ReadString(import.Offset);
            int methodIndex = import.Index;
            EntryTable.EntryRecord method = methods[methodIndex] as EntryTable.EntryRecord;
            if (names.GetAt(method.ResourceId) != text)
            {
                entry.Extra = names.Intern(text);
            }
            ushort num = import.Tag;
            switch (num & 6)
            {
                case 2:
                    entry.CharSet = CharSetKind.Ansi;
                    break;
                case 4:
                    entry.CharSet = CharSetKind.Unicode;
                    break;
                case 6:
                    entry.CharSet = CharSetKind.Auto;
                    break;
                default:
                    entry.CharSet = CharSetKind.Ansi;
                    break;
            }
            if ((num & 64) != 0)
            {
                entry.SetLastError = true;
            }
            else
            {
                entry.SetLastError = false;
            }
            switch ((num & 1792) >> 8)
            {
                case 1:
                    entry.CallingConvention = 4;
                    break;
                case 2:
                    entry.CallingConvention = 0;
                    break;
                case 3:
                    entry.CallingConvention = 2;
                    break;
                case 4:
                    entry.CallingConvention = 3;
                    break;
                case 5:
                    entry.CallingConvention = 1;
                    break;
                default:
                    entry.CallingConvention = 0;
                    break;
            }
            AnnotationList.Annotation y = this.CreateLayoutAnnotation();
            if (this.methodAnnotations[methodIndex] == null)
            {
                this.methodAnnotations[methodIndex] = new System.Collections.ArrayList();
            }
            this.methodAnnotations[methodIndex].Add(y);
            records.Layouts.entries.Add(entry);
        }
    }

    private void ReadManifestResources()
    {
        int start = segments.Translate(context.Header.ResourcesRva);
        bool flag = false;
        System.Collections.ArrayList rows = tables.ManifestResourceTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            ManifestResourceTable.ResourceRecord resource = rows[i] as ManifestResourceTable.ResourceRecord;
            if (resource.ImplementationRow == 0)
            {
                BinaryBlobCollection.BlobEntry blob = new BinaryBlobCollection.BlobEntry();
                string x = this.ReadString(resource.Name);
                if (!flag && x == text696)
                {
                    flag = true;
                }
                blob.Id = names.Intern(x);
                reader.SetPosition(start + resource.Offset);
                int num = reader.ReadInt32();
                blob.Data = reader.ReadBytes(num);
                records.Resources.entries.Add(blob);
            }
        }
        if (flag)
        {
            this.ReadResourceTypes();
        }
    }

    private void ResolveWithReflection()
    {
        string text = module.Name.ToLower();
        if (text == text586 || text == text97)
        {
            return;
        }
        this.refTypes = new System.Type[records.TypeRefs.entries.Count];
        this.defTypes = new System.Type[records.TypeDefs.entries.Count];
        bool flag = DisplayOptions.FullNames();
        DisplayOptions.FullNames(true);
        try
        {
            this.LoadAssemblies();
            this.ResolveRefTypes();
            this.ResolveStaticMemberRefs();
            this.ResolveOverrides();
        }
        finally
        {
            // The full-name setting is put back even when a step throws.
            DisplayOptions.FullNames(flag);
        }
        this.references = null;
        this.loadedAssembly = null;
        this.helperAssembly = null;
        this.refTypes = null;
        this.defTypes = null;
    }

    private void LoadAssemblies()
    {
        string currentDirectory = System.IO.Directory.GetCurrentDirectory();
        string directoryName = System.IO.Path.GetDirectoryName(module.filePath);
        directoryName += "\\";
        System.IO.Directory.SetCurrentDirectory(directoryName);
        try
        {
            // A module the running process cannot load (a reference assembly, another runtime's)
            // is still shown; only what reflection adds about its own types is left out.
            try
            {
                this.loadedAssembly = System.Reflection.Assembly.LoadFrom(module.filePath);
            }
            catch
            {
                this.loadedAssembly = null;
            }
            System.Collections.ArrayList rows = records.AssemblyRefs.entries;
            this.references = new System.Reflection.Assembly[rows.Count];
            for (int i = 1; i < rows.Count; i++)
            {
                ProjectData.ReferenceInfo reference = rows[i] as ProjectData.ReferenceInfo;
                string text = names.GetAt(reference.Id);
                try
                {
                    System.Reflection.Assembly assembly = null;
                    assembly = System.Reflection.Assembly.LoadWithPartialName(text);
                    if (assembly == null)
                    {
                        assembly = System.Reflection.Assembly.LoadFrom(directoryName + text + text239);
                    }
                    if (assembly != null)
                    {
                        this.references[i] = assembly;
                        reference.IsHidden = true;
                    }
                }
                catch
                {
                    this.references[i] = null;
                    reference.IsHidden = false;
                }
                if (text == text586 || text == text97)
                {
                    this.helperAssembly = this.references[i];
                }
            }
        }
        finally
        {
            System.IO.Directory.SetCurrentDirectory(currentDirectory);
        }
    }

    private void ResolveStaticMemberRefs()
    {
        System.Collections.ArrayList rows = records.MemberRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            ModifierTable.ModifierEntry memberRef = rows[i] as ModifierTable.ModifierEntry;
            string x = names.GetAt(memberRef.NameIndex);
            // Only a member of a type reference (parent table 1) has a runtime type here.
            System.Type type = memberRef.SubFlags == 1 ? this.refTypes[memberRef.DefinitionIndex] : null;
            if (type != null)
            {
                System.Type[] array = this.GetRefParameterTypes(memberRef.Size, (int)memberRef.Rank);
                if (array != null)
                {
                    System.Reflection.MethodInfo method = null;
                    try
                    {
                        method = type.GetMethod(x, this.lookupFlags, null, this.callingConvention, array, null);
                    }
                    catch
                    {
                    }
                    if (method != null)
                    {
                        if (method.IsStatic)
                        {
                            memberRef.Flags |= 2;
                        }
                    }
                    else if (x.Length > 3 && x.StartsWith(text699))
                    {
                        memberRef.Flags |= 2;
                    }
                    else if (x != text517 && this.IsKnownStaticMember(type, x))
                    {
                        memberRef.Flags |= 2;
                    }
                }
            }
        }
    }

    private bool IsKnownStaticMember(System.Type x, string y)
    {
        string strA = x.Name;
        return (strA == "CompressedStack" && y == "GetCompressedStack") || (strA == "SecurityManager" && y == "GetZoneAndOrigin");
    }

    private System.Type[] GetRefParameterTypes(int x, int y)
    {
        System.Type[] array = new System.Type[y];
        System.Collections.ArrayList rows = records.ParamTypes.entries;
        for (int i = 0; i < y; i++)
        {
            DataRecordTable.DataRecord paramType = rows[x + i] as DataRecordTable.DataRecord;
            System.Type type;
            if (paramType.IsNested())
            {
                type = this.ResolveSpecType(paramType.SourceId, paramType.Position);
            }
            else
            {
                type = this.ResolveElementType(paramType.SourceId, paramType.Position);
            }
            if (type == null)
            {
                return null;
            }
            array[i] = type;
        }
        return array;
    }

    private void ResolveOverrides()
    {
        DisplayOptions.FullNames(true);
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        System.Collections.ArrayList methods = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
            if ((typeRow.FlagBits & 12304) == 0)
            {
                int methodStart = typeRow.ExtraC;
                bool flag = true;
                System.Type type = null;
                for (int j = 0; j < typeRow.SmallTagC; j++)
                {
                    EntryTable.EntryRecord method = methods[methodStart + j] as EntryTable.EntryRecord;
                    if (!method.IsAbstract() && method.IsVirtual())
                    {
                        if (flag)
                        {
                            if (this.defTypes[i] != null)
                            {
                                type = this.defTypes[i];
                            }
                            else
                            {
                                type = this.LoadType(typeRow, i);
                            }
                            flag = false;
                        }
                        else
                        {
                            type = this.defTypes[i];
                        }
                        if (type != null)
                        {
                            System.Type[] array = this.GetParameterTypes(method.Start, (int)method.Layer);
                            if (array != null)
                            {
                                System.Reflection.MethodInfo methodInfo = null;
                                try
                                {
                                    methodInfo = type.GetMethod(names.GetAt(method.ResourceId), this.lookupFlags, null, this.callingConvention, array, null);
                                }
                                catch
                                {
                                    methodInfo = null;
                                }
                                if (methodInfo != null)
                                {
                                    System.Type declaringType = methodInfo.GetBaseDefinition().DeclaringType;
                                    if (declaringType != null && type.FullName != declaringType.FullName)
                                    {
                                        method.Flags |= 128u;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        DisplayOptions.RestoreFullNames();
    }

    private System.Type[] GetParameterTypes(int x, int y)
    {
        System.Type[] array = new System.Type[y];
        System.Collections.ArrayList rows = records.Params.entries;
        for (int i = 0; i < y; i++)
        {
            FlagRecordCollection.FlagRecord param = rows[x + i] as FlagRecordCollection.FlagRecord;
            System.Type type;
            if (param.HasFirstFlag())
            {
                type = this.ResolveSpecType(param.Category, param.Length);
            }
            else
            {
                type = this.ResolveElementType(param.Category, param.Length);
            }
            if (type == null)
            {
                return null;
            }
            array[i] = type;
        }
        return array;
    }

    private System.Type LoadType(TableBuilder.MethodEntry x, int y)
    {
        System.Type type = null;
        try
        {
            if (x.Node.IsStatic)
            {
                type = this.loadedAssembly.GetType(NameBuilder.FormatNestedTypeName(x));
            }
            else
            {
                type = this.loadedAssembly.GetType(NameBuilder.FormatTypeName(x));
            }
        }
        catch
        {
            type = null;
        }
        this.defTypes[y] = type;
        return type;
    }

    private System.Type GetProviderType(int x)
    {
        TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[x] as TableBuilder.MethodEntry;
        System.Type type = null;
        try
        {
            if (typeRow.Node.IsStatic)
            {
                type = this.loadedAssembly.GetType(NameBuilder.FormatNestedTypeName(typeRow) + text681);
            }
            else
            {
                type = this.loadedAssembly.GetType(NameBuilder.FormatTypeName(typeRow) + text681);
            }
        }
        catch
        {
            type = null;
        }
        return type;
    }

    private System.Type GetDefinedType(int x)
    {
        if (this.defTypes[x] != null)
        {
            return this.defTypes[x];
        }
        TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[x] as TableBuilder.MethodEntry;
        System.Type type = null;
        try
        {
            if (typeRow.Node.IsStatic)
            {
                type = this.loadedAssembly.GetType(NameBuilder.FormatNestedTypeName(typeRow));
            }
            else
            {
                type = this.loadedAssembly.GetType(NameBuilder.FormatTypeName(typeRow));
            }
        }
        catch
        {
            type = null;
        }
        this.defTypes[x] = type;
        return type;
    }

    private System.Type GetSuffixedType(int x)
    {
        TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[x] as TableBuilder.MethodEntry;
        System.Type type = null;
        try
        {
            type = this.loadedAssembly.GetType(NameBuilder.FormatTypeName(typeRow) + ArrayBracketTokens.BracketText);
        }
        catch
        {
            type = null;
        }
        return type;
    }

    private void FormatBlob(int x)
    {
        ByteBlobTable.ByteBlobEntry blobEntry = records.Blobs.entries[x] as ByteBlobTable.ByteBlobEntry;
        blobReader.Buffer = blobEntry.Data;
        items.Reset();
        byte b = blobReader.ReadByte();
        if (b == 20)
        {
            this.ReadArray();
        }
        if (b == 29)
        {
            this.ReadSzArray();
        }
        int num = items.GetCount() - 1;
        writer.Write(items.GetItem(num));
        for (int i = 0; i < num; i++)
        {
            writer.Write(items.GetItem(i));
        }
    }

    private void ReadSzArray()
    {
        int j = items.Append();
        this.ReadElement();
        items.AddOperand(j, SyntaxTokens.BracketOpen);
        items.AddOperand(j, SyntaxTokens.BracketClose);
    }

    private void ReadArray()
    {
        int i = items.Append();
        this.ReadElement();
        int num = this.ReadCompressed();
        int num2 = num - 1;
        int num3 = this.ReadCompressed();
        for (int j = 0; j < num3; j++)
        {
            this.ReadBlobCompressed();
        }
        int num4 = this.ReadCompressed();
        for (int k = 0; k < num4; k++)
        {
            this.ReadBlobCompressed();
        }
        items.AddOperand(i, SyntaxTokens.BracketOpen);
        for (int l = 0; l < num; l++)
        {
            if (l < num2)
            {
                items.AddOperand(i, SyntaxTokens.ListSeparator);
            }
        }
        items.AddOperand(i, SyntaxTokens.BracketClose);
    }

    private void ReadElement()
    {
        int num = items.Append();
        byte b = blobReader.ReadByte();
        switch (b)
        {
            case 2:
                items.AddOperand(num, PrimitiveNames.Primitive7);
                return;
            case 3:
                items.AddOperand(num, PrimitiveNames.Primitive8);
                return;
            case 4:
                items.AddOperand(num, PrimitiveNames.Primitive9);
                return;
            case 5:
                items.AddOperand(num, PrimitiveNames.Primitive10);
                return;
            case 6:
                items.AddOperand(num, PrimitiveNames.Primitive11);
                return;
            case 7:
                items.AddOperand(num, PrimitiveNames.Primitive12);
                return;
            case 8:
                items.AddOperand(num, PrimitiveNames.Primitive13);
                return;
            case 9:
                items.AddOperand(num, PrimitiveNames.Primitive14);
                return;
            case 10:
                items.AddOperand(num, PrimitiveNames.Primitive15);
                return;
            case 11:
                items.AddOperand(num, PrimitiveNames.Primitive16);
                return;
            case 12:
                items.AddOperand(num, PrimitiveNames.Primitive17);
                return;
            case 13:
                items.AddOperand(num, PrimitiveNames.Primitive18);
                return;
            case 14:
                items.AddOperand(num, PrimitiveNames.Primitive19);
                return;
            case 15:
            case 16:
            case 19:
            case 21:
            case 23:
            case 26:
            case 27:
                break;
            case 17:
                this.ReadClassRef();
                return;
            case 18:
                this.ReadClassRef();
                return;
            case 20:
                this.ReadArray();
                return;
            case 22:
                this.AppendTypedRef();
                return;
            case 24:
                this.AppendIntPtr();
                return;
            case 25:
                this.AppendUIntPtr();
                return;
            case 28:
                items.AddOperand(num, PrimitiveNames.Primitive20);
                return;
            case 29:
                this.ReadSzArray();
                break;
            default:
                return;
        }
    }

    private void ReadClassRef()
    {
        int num = items.Append();
        int num2 = this.ReadBlobCompressed();
        int num3 = num2 & 3;
        num2 >>= 2;
        if (num3 == 0)
        {
            TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[num2] as TableBuilder.MethodEntry;
            items.AddOperand(num, new ResourceName(NameBuilder.FormatTypeName(typeRow)));
            resolvedKind = 1;
            return;
        }
        if (num3 != 1)
        {
            return;
        }
        TypeRefTable.TypeRefRow typeRef = records.TypeRefs.entries[num2] as TypeRefTable.TypeRefRow;
        items.AddOperand(num, new ResourceName(NameBuilder.FormatMemberName(typeRef)));
        resolvedKind = 2;
        lastTypeRef = num2;
    }

    private void AppendIntPtr()
    {
        int num = items.Append();
        items.AddOperand(num, PrimitiveNames.Primitive1);
    }

    private void AppendUIntPtr()
    {
        int num = items.Append();
        items.AddOperand(num, PrimitiveNames.Primitive3);
    }

    private void AppendTypedRef()
    {
        int num = items.Append();
        items.AddOperand(num, PrimitiveNames.Primitive5);
    }

    private int ReadBlobCompressed()
    {
        byte v = blobReader.ReadByte();
        if ((v & 128) == 0)
        {
            return (int)v;
        }
        byte b = blobReader.ReadByte();
        if ((v & 64) == 0)
        {
            v &= 63;
            return (int)(v << 8) + (int)b;
        }
        byte b2 = blobReader.ReadByte();
        byte b3 = blobReader.ReadByte();
        v &= 31;
        return (int)(v << 24) + (int)(b << 16) + (int)(b2 << 8) + (int)b3;
    }

    private void FinishTypes()
    {
        this.MarkTypeKinds();
    }

    private void MarkTypeKinds()
    {
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
            try
            {
                if (typeRow.Node.IsEditable)
                {
                    typeRow.FlagBits |= 4096;
                    this.MarkEditableType(typeRow);
                }
                else if (typeRow.Node.IsDraggable)
                {
                    typeRow.FlagBits |= 8192;
                    this.MarkDraggableType(typeRow);
                }
            }
            catch
            {
            }
        }
    }

    private void MarkDraggableType(TableBuilder.MethodEntry x)
    {
        TypeList children = x.Node.Children;
        for (int i = 0; i < children.Count(); i++)
        {
            if (children.GetItem(i).Name == text818)
            {
                (x.Node as DefinitionNode).Modifiers = (byte)i;
                (children.GetItem(i) as ModelNode).Definition.Category = 3;
                return;
            }
        }
    }

    private partial class OperandState
    {
        internal bool hasVolatile;
        internal bool hasUnaligned;
        internal int argument;
        internal byte repeatCount;
        internal byte[] rawBytes;

        internal void Reset()
        {
            this.hasVolatile = false;
            this.hasUnaligned = false;
            this.kind = Token.Unknown;
            this.argument = 0;
            this.repeatCount = 0;
            this.rawBytes = null;
        }

        public OperandState()
        {
            this.hasVolatile = false;
            this.hasUnaligned = false;
            this.kind = Token.Unknown;
            this.argument = 0;
        }
    }
}
