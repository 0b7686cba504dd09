internal partial class ModuleRewriter {
    private RewriteContext context;
    private ModuleContext tables;
    /// <summary>
    /// One reader serves every table, heap and method-body read. Each helper moves it with
    /// SetPosition before reading, so no method may rely on where a previous one left it.
    /// </summary>
    private ByteReader reader;
    private SegmentTable segments;
    private ProjectModule module;
    private StringTable names;
    private KnownTypeTable knownTypes;
    private RecordContext records;
    private ByteBlobTable blobs;
    private AttributeTable attributes;
    private LookupTables lookups;
    /// <summary>
    /// LoadTables sizes these to the Methods row count, so they are indexed directly by method row
    /// number.
    /// </summary>
    private bool[] methodMarks;
    private bool[] methodMarks2;
    /// <summary>
    /// Heap base offsets taken from rewriteContext.Heaps. A heap index stored in a table row is
    /// added to one of these to get an absolute reader position: ReadString adds stringsStart and
    /// ReadTypeSpecs adds blobStart.
    /// </summary>
    private int stringsStart;
    private int secondHeapStart;
    private int blobStart;
    private int fourthHeapStart;
    private ModuleTree.TreeNodeItem rootNode;
    /// <summary>
    /// Table tag: 1 while TypeRef names are resolved and 2 for TypeDef names. RegisterKnownType
    /// passes it to knownTypes.Add and NodeUtil.MakeKey, so the same row number from the two tables
    /// yields different keys.
    /// </summary>
    private byte currentTable;
    private static string systemNamespace;
    private static string text587;
    private static string text848;
    private static string text247;
    private static string text722;
    private static string text14;
    private static string text790;
    private static string text209;
    private static string booleanTypeName;
    private static string byteTypeName;
    private static string charTypeName;
    private static string doubleTypeName;
    private static string text859;
    private static string enumTypeName;
    private static string valueTypeName;
    private static string int16TypeName;
    private static string int32TypeName;
    private static string int64TypeName;
    private static string objectTypeName;
    private static string stringTypeName;
    private static string singleTypeName;
    private static string sbyteTypeName;
    private static string uint16TypeName;
    private static string uint32TypeName;
    private static string uint64TypeName;
    private static string text189;
    private static string text835;
    private static string text315;
    private static string text387;
    private static string text365;
    private static string text829;
    private static string text313;
    private static string text421;
    private static string text764;
    /// <summary>
    /// Per-TypeDef-row flag. MarkNestedTypes builds it and AddTopLevelTypes releases it, so it
    /// exists only during BuildNamespaceTree.
    /// </summary>
    private bool[] isNested;
    private static string text752Copy;
    private static string delegateBaseTypeName;
    /// <summary>
    /// Scratch buckets that BuildFieldNodes reuses for each type. Each is cleared after its items
    /// are copied into the type's children, so all four are empty between types.
    /// </summary>
    private TypeList literalFields;
    private TypeList staticFields;
    private TypeList specialFields;
    private TypeList plainFields;
    private TypeList constructorList;
    private TypeList methodList;
    private TypeList propertyList;
    private TypeList eventList;
    private static string text30;
    private TypeList groupE;
    private TypeList groupF;
    private TypeList groupG;
    private TypeList groupH;
    private TypeList groupI;
    private TypeList groupJ;
    private TypeList groupK;
    private static string constructorName;
    private static string staticConstructorName;
    private static string text95;
    private static string unnamedNamespaceName;
    private static string enumValueFieldName;
    /// <summary>
    /// Operand being decoded from a signature. The Read* signature helpers set its kind, argument,
    /// repeat count, modifier flags or raw bytes.
    /// </summary>
    private ModuleRewriter.OperandState operand;
    /// <summary>
    /// Nesting counter for ReadTypeArgument: each vector level adds 1 and each array shape adds 2.
    /// </summary>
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
    private static string invokeMethodName;
    private static string text27;
    private static string text395;
    private static string text386;
    private static string text824;
    private static string text672;
    private static string text680;
    private static string text91;
    private static string text7;
    private static string text704;
    /// <summary>
    /// Kept equal to the length of operandCache, which the constructor allocates with 100 slots.
    /// </summary>
    private int operandCapacity;
    private System.Collections.ArrayList descriptors;
    private System.Collections.ArrayList pendingA;
    private System.Collections.ArrayList pendingB;
    private System.Collections.ArrayList pendingC;
    private System.Collections.ArrayList pendingD;
    /// <summary>
    /// Per-row annotation lists for TypeDef, Method, Field and Param rows. A slot stays null until
    /// the first annotation for that row arrives; the adding code then creates the list.
    /// </summary>
    private System.Collections.ArrayList[] typeAnnotations;
    private System.Collections.ArrayList[] methodAnnotations;
    private System.Collections.ArrayList[] fieldAnnotations;
    private System.Collections.ArrayList[] paramAnnotations;
    /// <summary>
    /// ReadClassLayouts sets this, per TypeDef row, for each type that has a ClassLayout row.
    /// </summary>
    private bool[] hasLayout;
    private static string text696;
    /// <summary>
    /// Reflection state that lives only during ResolveWithReflection. references is indexed by
    /// AssemblyRef row, refTypes by TypeRef row and defTypes by TypeDef row; all are nulled when
    /// that pass finishes.
    /// </summary>
    private System.Reflection.Assembly[] references;
    private System.Reflection.Assembly loadedAssembly;
    private System.Reflection.Assembly helperAssembly;
    private System.Type[] refTypes;
    private System.Type[] defTypes;
    private System.Text.StringBuilder builder;
    /// <summary>
    /// Passed to every Type.GetMethod call here. It covers instance and static, public and
    /// non-public members, and FlattenHierarchy adds inherited static members too.
    /// </summary>
    private System.Reflection.BindingFlags lookupFlags;
    private System.Reflection.CallingConventions callingConvention;
    private static string text586;
    private static string text97;
    private static string assemblyFileExtension;
    /// <summary>
    /// Holds systemNamespace's string, a separator token and delegateBaseTypeName's string joined
    /// together. The constructor builds it from the same Strings calls that fill those statics.
    /// </summary>
    private string joinedName;
    private static string text681;
    /// <summary>
    /// These are static, so every ModuleRewriter instance shares one writer, one output list, one
    /// item collection and one blob reader. FormatBlob resets items before use but does not reset
    /// the writer.
    /// </summary>
    private static CodeWriter writer;
    private static TextBuilderList output;
    /// <summary>
    /// Row of the last TypeRef formatted by ReadClassRef.
    /// </summary>
    private static int lastTypeRef;
    private static ItemCollection items;
    private static ByteReader blobReader;

    /// <summary>
    /// Fills every name string once per process from the Strings class, before any instance exists.
    /// valueTypeName and text752Copy both receive Strings.Text752. The writer is begun here once,
    /// and output keeps what GetOutput returned at that point.
    /// </summary>
    static ModuleRewriter()
    {
        systemNamespace = Strings.Text206();
        text587 = Strings.Text587();
        text848 = Strings.Text848();
        text247 = Strings.Text247();
        text722 = Strings.Text722();
        text14 = Strings.Text14();
        text790 = Strings.Text790();
        text209 = Strings.Text209();
        booleanTypeName = Strings.Text777();
        byteTypeName = Strings.Text371();
        charTypeName = Strings.Text297();
        doubleTypeName = Strings.Text773();
        text859 = Strings.Text859();
        enumTypeName = Strings.Text4();
        valueTypeName = Strings.Text752();
        int16TypeName = Strings.Text343();
        int32TypeName = Strings.Text846();
        int64TypeName = Strings.Text393();
        objectTypeName = Strings.Text364();
        stringTypeName = Strings.Text705();
        singleTypeName = Strings.Text443();
        sbyteTypeName = Strings.Text610();
        uint16TypeName = Strings.Text511();
        uint32TypeName = Strings.Text560();
        uint64TypeName = Strings.Text690();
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
        delegateBaseTypeName = Strings.Text171();
        text30 = Strings.Text30();
        constructorName = Strings.Text517();
        staticConstructorName = Strings.Text594();
        text95 = Strings.Text95();
        unnamedNamespaceName = Strings.Text45();
        enumValueFieldName = Strings.Text63();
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
        invokeMethodName = Strings.Text818();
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
        assemblyFileExtension = Strings.Text239();
        text681 = Strings.Text681();
        items = new ItemCollection();
        blobReader = new ByteReader();
        writer = new CodeWriter();
        writer.Begin();
        output = writer.GetOutput();
    }

    /// <summary>
    /// Allocates per-instance scratch lists and caches. It then copies the tables, reader,
    /// segments, heap bases and module records out of the two arguments, so later steps can reach
    /// them directly.
    /// </summary>
    internal ModuleRewriter(RewriteContext rewriteContext, ProjectModule projectModule)
    {
        literalFields = new TypeList();
        staticFields = new TypeList();
        specialFields = new TypeList();
        plainFields = new TypeList();
        constructorList = new TypeList();
        methodList = new TypeList();
        propertyList = new TypeList();
        eventList = new TypeList();
        groupE = new TypeList();
        groupF = new TypeList();
        groupG = new TypeList();
        groupH = new TypeList();
        groupI = new TypeList();
        groupJ = new TypeList();
        groupK = new TypeList();
        operand = new OperandState();
        // operandCache and operandCapacity are set together and must stay in step.
        operandCache = new ExportEntry[100];
        operandCapacity = 100;
        builder = new System.Text.StringBuilder();
        lookupFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty;
        callingConvention = System.Reflection.CallingConventions.Standard;
        joinedName = Strings.Text206() + SyntaxTokens.SyntaxToken13 + Strings.Text171();

        context = rewriteContext;
        tables = rewriteContext.Tables;
        reader = rewriteContext.Reader;
        segments = rewriteContext.Segments;
        module = projectModule;
        names = projectModule.stringTable;
        knownTypes = projectModule.options;
        records = projectModule.records;
        // blobs and attributes are read from records, so these lines must stay after records is
        // assigned.
        blobs = records.Blobs;
        attributes = records.Locals;
        lookups = new LookupTables();

        stringsStart = rewriteContext.Heaps.SStart;
        secondHeapStart = rewriteContext.Heaps.UStart;
        blobStart = rewriteContext.Heaps.BStart;
        fourthHeapStart = rewriteContext.Heaps.GStart;
    }

    /// <summary>
    /// Runs the whole load in a fixed order, where each step uses state earlier steps leave in the
    /// records and fields. Names and namespace indices must be interned before the namespace tree
    /// reads them. Type nodes must exist before BuildFieldNodes attaches fields to typeRow.Node.
    /// Known-type indices recorded during name resolution feed ResolveSpecialMembers. The
    /// reflection pass and FinishTypes read flags from nodes built earlier. The result is the tree
    /// TreeBuilder.Build makes from the module.
    /// </summary>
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

    /// <summary>
    /// Reads every metadata table through the shared reader. The first six pass their record
    /// collection so rows land in records, and four of those also get lookups; the rest keep their
    /// rows inside tables. The per-method arrays are sized last because they depend on the Methods
    /// row count ReadEntries has just filled.
    /// </summary>
    private void LoadTables()
    {
        tables.TypeDefTable.ReadTable(records.TypeDefs, reader, lookups);
        tables.TypeRefTable.ReadInto(records.TypeRefs, reader);
        tables.FieldTable.Build(records.Fields, reader, lookups);
        tables.MethodTable.ReadEntries(records.Methods, reader, lookups);
        tables.ParamTable.LoadFlags(records.Params, reader, lookups);
        tables.AssemblyRefTable.ReadInto(records.AssemblyRefs, reader);
        tables.NestedClassTable.WriteTo(reader);
        tables.InterfaceImplTable.WriteTo(reader);
        tables.ConstantTable.WriteTo(reader);
        tables.CustomAttributeTable.WriteTo(reader);
        tables.TypeSpecTable.WriteTo(reader);
        tables.FieldMarshalTable.WriteTo(reader);
        tables.DeclSecurityTable.WriteTo(reader);
        tables.StandAloneSigTable.WriteTo(reader);
        tables.MemberRefs.WriteTo(reader);
        tables.EventMapTable.WriteTo(reader);
        tables.EventTable.WriteTo(reader);
        tables.PropertyMapTable.WriteTo(reader);
        tables.Properties.WriteTo(reader);
        tables.MethodSemanticsTable.WriteTo(reader);
        tables.ClassLayoutTable.WriteTo(reader);
        tables.FieldLayoutTable.WriteTo(reader);
        tables.ImplMapTable.WriteTo(reader);
        tables.ModuleRefTable.WriteTo(reader);
        tables.ManifestResourceTable.WriteTo(reader);
        tables.AssemblyTable.WriteTo(reader);
        tables.MethodImplTable.WriteTo(reader);
        // Sized from the full Methods list, row 0 included, so an index equals a method row
        // number.
        methodMarks = new bool[records.Methods.entries.Count];
        methodMarks2 = new bool[records.Methods.entries.Count];
        clauses = new ExceptionClause[records.Methods.entries.Count];
        // importSlots has one slot per MemberRef row, and exportSlots one per Event row.
        this.importSlots = new ImportSlot[tables.MemberRefs.Entries.Count];
        this.exportSlots = new ImportSlot[tables.EventTable.Entries.Count];
    }

    /// <summary>
    /// Replaces heap offsets in the TypeRef, TypeDef, Field, Method, Param and AssemblyRef rows
    /// with indices into the interned names and namespaces. TypeRefs go first, so for the system
    /// module a TypeDef match in RegisterKnownType overwrites any index slot a TypeRef set.
    /// Namespace indices are built only after every namespace has been added.
    /// </summary>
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

    /// <summary>
    /// Moves the shared reader to stringsStart + offset and returns ReadCString's result, so offset
    /// is relative to that heap base.
    /// </summary>
    private string ReadString(int offset)
    {
        reader.SetPosition(stringsStart + offset);
        return reader.ReadCString();
    }

    /// <summary>
    /// Does the same read as ReadString but returns the names table's intern index instead of the
    /// text. Callers store that index back into the field that held the heap offset, so each such
    /// field must be converted exactly once.
    /// </summary>
    private int ReadName(int offset)
    {
        reader.SetPosition(stringsStart + offset);
        return names.Intern(reader.ReadCString());
    }

    /// <summary>
    /// Keeps only the text after the last dot, then interns it. The scan starts at Length-2, so a
    /// final dot is ignored, and a dot at index 0 fails dot &gt; 0 and leaves the name whole. For
    /// example, "A.B.Get" gives "Get", ".x" stays ".x" and "a.b." gives "b.". A name of length 0 or
    /// 1 skips the loop and is interned unchanged.
    /// </summary>
    private int InternShortName(ref string name)
    {
        int dot = name.Length - 2;
        while (dot >= 0)
        {
            if (name[dot] == '.')
            {
                break;
            }
            dot--;
        }
        if (dot > 0)
        {
            name = name.Substring(dot + 1, name.Length - dot - 1);
        }
        return names.Intern(name);
    }

    /// <summary>
    /// Trims the same way as InternShortName, except that the two constructor names are interned
    /// exactly as read. The name is passed by ref, so the caller also sees the trimmed text.
    /// </summary>
    private int InternMemberName(ref string name)
    {
        if (name != constructorName && name != staticConstructorName)
        {
            int dot = name.Length - 2;
            while (dot >= 0)
            {
                if (name[dot] == '.')
                {
                    break;
                }
                dot--;
            }
            if (dot > 0)
            {
                name = name.Substring(dot + 1, name.Length - dot - 1);
            }
        }
        return names.Intern(name);
    }

    /// <summary>
    /// For each TypeRef row from 1, reads the name and namespace from the heap and lets
    /// RegisterKnownType match them. It then overwrites NameIndex with the intern index and
    /// NamespaceIndex with a namespace-table index added with false; TypeDefs use true.
    /// </summary>
    private void ResolveTypeRefNames()
    {
        this.currentTable = 1;
        System.Collections.ArrayList rows = records.TypeRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TypeRefTable.TypeRefRow typeRef = rows[i] as TypeRefTable.TypeRefRow;
            string name = this.ReadString(typeRef.NameIndex);
            string typeNamespace = this.ReadString(typeRef.NamespaceIndex);
            this.RegisterKnownType(i, name, typeNamespace);
            typeRef.NameIndex = names.Intern(name);
            typeRef.NamespaceIndex = records.Namespaces.GetOrAddIndex(typeNamespace, false);
        }
    }

    /// <summary>
    /// Does the same as ResolveTypeRefNames for TypeDef rows. Known types are registered only when
    /// the module is the system module, so for other modules this pass registers nothing.
    /// </summary>
    private void ResolveTypeDefNames()
    {
        this.currentTable = 2;
        bool isCoreLibrary = module.isSystemModule;
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
            string name = this.ReadString(typeRow.NameIndex);
            string typeNamespace = this.ReadString(typeRow.NamespaceIndex);
            if (isCoreLibrary)
            {
                this.RegisterKnownType(i, name, typeNamespace);
            }
            typeRow.NameIndex = names.Intern(name);
            typeRow.NamespaceIndex = records.Namespaces.GetOrAddIndex(typeNamespace, true);
        }
    }

    /// <summary>
    /// Matches one type by the first character of its name, then by exact name and namespace.
    /// Matches that call knownTypes.Add pass a Token and Keywords value under the current table
    /// tag. Other matches only store the row in one of knownTypes' index slots. The Object and
    /// text859 matches also store a key built from table tag and row. Names starting with any
    /// unlisted letter are ignored. typeName must be non-empty, since its first char is read.
    /// </summary>
    private void RegisterKnownType(int row, string typeName, string typeNamespace)
    {
        char first = typeName[0];
        switch (first)
        {
            case 'B':
                if (typeName == booleanTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Bool, Keywords.BoolTypeName);
                }
                else if (typeName == byteTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Byte, Keywords.ByteTypeName);
                }
                break;
            case 'C':
                if (typeName == text209 && typeNamespace == systemNamespace)
                {
                    knownTypes.EndIndex = row;
                }
                else if (typeName == charTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Char, Keywords.CharTypeName);
                }
                break;
            case 'D':
                if (typeName == text790 && typeNamespace == systemNamespace)
                {
                    knownTypes.StartIndex = row;
                }
                else if (typeName == doubleTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Double, Keywords.DoubleTypeName);
                }
                else if (typeName == text859 && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, (Token)43, Keywords.Keyword024);
                    knownTypes.ExtraIndex = row;
                    knownTypes.ExtraSeed = NodeUtil.MakeKey(this.currentTable, row);
                }
                else if (typeName == text365 && typeNamespace == text387)
                {
                    knownTypes.TailIndex = row;
                }
                break;
            case 'E':
                if (typeName == enumTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.ChildIndex = row;
                }
                break;
            case 'I':
                if (typeName == text247 && typeNamespace == systemNamespace)
                {
                    knownTypes.FirstIndex = row;
                }
                else if (typeName == text722 && typeNamespace == text587)
                {
                    knownTypes.LastIndex = row;
                }
                else if (typeName == int32TypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Int, Keywords.IntTypeName);
                }
                else if (typeName == int16TypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Short, Keywords.ShortTypeName);
                }
                else if (typeName == int64TypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Long, Keywords.LongTypeName);
                }
                break;
            case 'M':
                if (typeName == delegateBaseTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.PrevIndex = row;
                }
                else if (typeName == text14 && typeNamespace == text848)
                {
                    knownTypes.RootIndex = row;
                }
                break;
            case 'O':
                if (typeName == objectTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Object, Keywords.ObjectTypeName);
                    knownTypes.AltIndex = row;
                    knownTypes.AltSeed = NodeUtil.MakeKey(this.currentTable, row);
                }
                break;
            case 'R':
                if (typeName == text315 && typeNamespace == text835)
                {
                    knownTypes.MidIndex = row;
                }
                break;
            case 'S':
                if (typeName == stringTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.String, Keywords.StringTypeName);
                    knownTypes.HeaderIndex = row;
                }
                else if (typeName == singleTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.Float, Keywords.FloatTypeName);
                }
                else if (typeName == sbyteTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.SByte, Keywords.SByteTypeName);
                }
                break;
            case 'T':
                if (typeName == text189 && typeNamespace == systemNamespace)
                {
                    knownTypes.ParentIndex = row;
                }
                break;
            case 'U':
                if (typeName == uint32TypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.UInt, Keywords.UIntTypeName);
                }
                else if (typeName == uint16TypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.UShort, Keywords.UShortTypeName);
                }
                else if (typeName == uint64TypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.Add(this.currentTable, row, Token.ULong, Keywords.ULongTypeName);
                }
                break;
            case 'V':
                if (typeName == valueTypeName && typeNamespace == systemNamespace)
                {
                    knownTypes.NextIndex = row;
                }
                break;
        }
    }

    /// <summary>
    /// Converts each Field row's NameIndex from a heap offset to an intern index in place, so this
    /// must run only once.
    /// </summary>
    private void ResolveFieldNames()
    {
        System.Collections.ArrayList rows = records.Fields.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            Layout.FieldRow field = rows[i] as Layout.FieldRow;
            field.NameIndex = this.ReadName(field.NameIndex);
        }
    }

    /// <summary>
    /// Method names live in ResourceId and are converted the same way. The first-character test
    /// screens names before the full comparison with constructorName. A match calls MarkFlag32768
    /// before the name is trimmed and interned. The name must be non-empty.
    /// </summary>
    private void ResolveMethodNames()
    {
        System.Collections.ArrayList rows = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryTable.EntryRecord method = rows[i] as EntryTable.EntryRecord;
            string name = this.ReadString(method.ResourceId);
            char firstChar = name[0];
            if (firstChar == '.' && name == constructorName)
            {
                method.MarkFlag32768();
            }
            method.ResourceId = this.InternMemberName(ref name);
        }
    }

    /// <summary>
    /// Param names live in Offset; the conversion is the same one-time replacement.
    /// </summary>
    private void ResolveParamNames()
    {
        System.Collections.ArrayList rows = records.Params.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            FlagRecordCollection.FlagRecord param = rows[i] as FlagRecordCollection.FlagRecord;
            param.Offset = this.ReadName(param.Offset);
        }
    }

    /// <summary>
    /// AssemblyRef names are converted the same way; LoadAssemblies later reads them back by intern
    /// index.
    /// </summary>
    private void ResolveAssemblyRefNames()
    {
        System.Collections.ArrayList rows = records.AssemblyRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            ProjectData.ReferenceInfo reference = rows[i] as ProjectData.ReferenceInfo;
            reference.NameIndex = this.ReadName(reference.NameIndex);
        }
    }

    private void ApplyLookupFlags()
    {
        records.Methods.ApplyFlags(lookups);
        records.Fields.ApplyFlags(lookups);
        records.TypeDefs.ApplyFlags(lookups);
    }

    /// <summary>
    /// Copies each TypeSpec signature blob into records.Signatures in row order. The reader goes to
    /// blobStart + SignatureIndex, where each blob starts with a compressed length. For example, a
    /// leading byte 0x05 yields the 5 bytes after it.
    /// </summary>
    private void ReadTypeSpecs()
    {
        System.Collections.ArrayList rows = tables.TypeSpecTable.Entries;
        System.Collections.ArrayList signatures = records.Signatures.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryListBlock.EntryItem item = rows[i] as EntryListBlock.EntryItem;
            reader.SetPosition(blobStart + item.SignatureIndex);
            int length = this.ReadCompressed();
            ByteRecordStore.ByteRecord record = new ByteRecordStore.ByteRecord();
            record.Bytes = reader.ReadBytes(length);
            signatures.Add(record);
        }
    }

    /// <summary>
    /// Creates namespace nodes under the module, attaches top-level types to their namespace and
    /// nested types to their enclosing type. It then sorts the module's children and sets them all
    /// expanded. MarkNestedTypes must run before AddTopLevelTypes, which reads isNested and then
    /// frees it.
    /// </summary>
    private void BuildNamespaceTree()
    {
        this.AddNamespaceNodes();
        this.MarkNestedTypes();
        this.AddTopLevelTypes();
        this.AddNestedTypes();
        module.Children.SortItems();
        module.Children.SetAllExpanded(true);
    }

    /// <summary>
    /// Creates one node per namespace-table row from 1, linked both ways. The node targets the
    /// entry and entry.Node points back, which AddTopLevelTypes uses to find a type's parent.
    /// </summary>
    private void AddNamespaceNodes()
    {
        System.Collections.ArrayList rows = records.Namespaces.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            StringPool.StringEntry entry = rows[i] as StringPool.StringEntry;
            ObjectLinkNode node = new ObjectLinkNode();
            node.Parent = module;
            node.Target = entry;
            module.Children.Add(node);
            entry.Node = node;
        }
    }

    /// <summary>
    /// Marks the nested type of each NestedClass row, so AddTopLevelTypes skips it. The array is
    /// sized by TypeDef rows so it can be indexed by row.
    /// </summary>
    private void MarkNestedTypes()
    {
        System.Collections.ArrayList rows = tables.NestedClassTable.Entries;
        this.isNested = new bool[records.TypeDefs.entries.Count];
        for (int i = 1; i < rows.Count; i++)
        {
            PairListReader.Span pair = rows[i] as PairListReader.Span;
            this.isNested[pair.NestedClass] = true;
        }
    }

    /// <summary>
    /// Attaches each non-nested TypeDef to the node of its namespace entry, found through the
    /// NamespaceIndex set by ResolveTypeDefNames. CreateTypeNode gets false here and true for
    /// nested types.
    /// </summary>
    private void AddTopLevelTypes()
    {
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            if (!this.isNested[i])
            {
                TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
                StringPool.StringEntry entry = records.Namespaces.entries[typeRow.NamespaceIndex] as StringPool.StringEntry;
                TreeItem typeNode = this.CreateTypeNode(typeRow, false);
                this.AttachNode(entry.Node, typeNode);
            }
        }
        this.isNested = null;
    }

    /// <summary>
    /// Repeats passes over the NestedClass pairs until none is left waiting. A pair is skipped
    /// while its enclosing row's Node is null and retried on the next pass. An enclosing type that
    /// is itself nested can therefore be attached on a later pass than its own nested types' first
    /// try. attached is indexed by pair row, so each pair is added once.
    /// </summary>
    private void AddNestedTypes()
    {
        System.Collections.ArrayList pairs = tables.NestedClassTable.Entries;
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        bool[] attached = new bool[pairs.Count];
        bool pending;
        do
        {
            pending = false;
            for (int i = 1; i < pairs.Count; i++)
            {
                if (!attached[i])
                {
                    PairListReader.Span pair = pairs[i] as PairListReader.Span;
                    TableBuilder.MethodEntry typeRow = rows[pair.EnclosingClass] as TableBuilder.MethodEntry;
                    TreeItem outerNode = typeRow.Node;
                    if (outerNode != null)
                    {
                        TreeItem nestedNode = this.CreateTypeNode(rows[pair.NestedClass] as TableBuilder.MethodEntry, true);
                        this.AttachNode(outerNode, nestedNode);
                        attached[i] = true;
                    }
                    else
                    {
                        pending = true;
                    }
                }
            }
        }
        while (pending);
    }

    /// <summary>
    /// Sets both directions of the link; the two lines must stay together so parent and child
    /// agree.
    /// </summary>
    private void AttachNode(TreeItem parent, TreeItem child)
    {
        child.Parent = parent;
        parent.Children.Add(child);
    }

    /// <summary>
    /// Walks TypeDef rows in order. Each type owns the Field rows from its ExtraB up to the next
    /// type's ExtraB, and the last type owns the rest of the Fields list. For example, ExtraB
    /// values 1, 4, 4 with 6 Field entries (row 0 included) give counts 3, 0 and 2. Each field
    /// becomes a node whose class depends on its kind. Children are added in the order literal,
    /// static, plain, special, and the count is stored in SmallTagB.
    /// </summary>
    private void BuildFieldNodes()
    {
        TableBuilder.MethodEntry typeRow = null;
        TableBuilder.MethodEntry nextRow = null;
        System.Collections.ArrayList rows = records.TypeDefs.entries;
        System.Collections.ArrayList fields = records.Fields.entries;
        int lastRow = rows.Count - 1;
        for (int i = 1; i < rows.Count; i++)
        {
            // typeRow is loaded here only on the first pass. Afterwards it comes from nextRow at
            // the bottom of the loop, which the previous iteration already fetched.
            if (i == 1)
            {
                typeRow = (rows[i] as TableBuilder.MethodEntry);
            }
            int fieldStart = typeRow.ExtraB;
            int fieldCount;
            if (i < lastRow)
            {
                nextRow = (rows[i + 1] as TableBuilder.MethodEntry);
                fieldCount = nextRow.ExtraB - fieldStart;
            }
            else
            {
                fieldCount = fields.Count - fieldStart;
            }
            if (fieldCount > 0)
            {
                TreeItem typeNode = typeRow.Node;
                TypeList children = typeNode.Children;
                for (int j = 0; j < fieldCount; j++)
                {
                    Layout.FieldRow field = fields[fieldStart + j] as Layout.FieldRow;
                    SymbolElement item;
                    // The tests run in this order, so the first one that is true decides a field's
                    // bucket.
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
                // Literal fields keep their declaration order when the type node is editable and
                // are sorted otherwise; the other three groups are always sorted.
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
            typeRow.SmallTagB = (short)fieldCount;
            typeRow = nextRow;
        }
    }

    /// <summary>
    /// Links method and node both ways and sets the parent. Adding the node to parent.Children is
    /// left to the caller.
    /// </summary>
    private ModelNode CreateMethodNode(EntryTable.EntryRecord method, TreeItem parent)
    {
        ModelNode node = new ModelNode();
        node.Parent = parent;
        node.Definition = method;
        method.Node = node;
        return node;
    }

    /// <summary>
    /// Maps only the sizes 1, 2, 8 and 16 to their kinds; for example, 4 or 0 yields
    /// SizeKind.Other.
    /// </summary>
    private SizeKind GetSizeKind(ushort size)
    {
        switch (size)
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

    /// <summary>
    /// Fills one MemberRef-indexed slot with the node and binding.
    /// </summary>
    private void SetImportSlot(int index, TreeItem node, BindingKind binding)
    {
        this.importSlots[index].Node = node;
        this.importSlots[index].Binding = binding;
    }

    /// <summary>
    /// Only for the system module are the knownTypes index slots also set from TypeDef rows, which
    /// FindSpecialMembers compares with TypeDef row numbers.
    /// </summary>
    private void ResolveSpecialMembers()
    {
        this.ResolveImportSlots();
        if (module.isSystemModule)
        {
            this.FindSpecialMembers();
        }
    }

    /// <summary>
    /// For the four TypeDef rows recorded in ParentIndex, StartIndex, RootIndex and MidIndex, scans
    /// their SmallTagC methods starting at ExtraC. It stores keys for specific method names in
    /// knownTypes' seed slots, built from table tag 6 and the method row. Dispatch is on the first
    /// character, and names starting with D, F or H are skipped at once.
    /// </summary>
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
                    string name = names.GetAt(method.ResourceId);
                    char firstChar = name[0];
                    switch (firstChar)
                    {
                        case 'D':
                        case 'F':
                        case 'H':
                            continue;
                        case 'C':
                            if (i != knownTypes.StartIndex || !(name == text27))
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
                            if (name == text382)
                            {
                                knownTypes.StartSeed = NodeUtil.MakeKey(6, index);
                                continue;
                            }
                            if (!(name == text558))
                            {
                                continue;
                            }
                            knownTypes.EndSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'G':
                            if (i != knownTypes.ParentIndex || !(name == text91))
                            {
                                continue;
                            }
                            knownTypes.FinalSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'I':
                            if (i != knownTypes.MidIndex || !(name == text680))
                            {
                                continue;
                            }
                            knownTypes.MidSeed = NodeUtil.MakeKey(6, index);
                            continue;
                        case 'R':
                            if (i == knownTypes.StartIndex && name == text395)
                            {
                                knownTypes.ParentSeed = NodeUtil.MakeKey(6, index);
                            }
                            continue;
                    }
                    // Reached only for first characters the switch does not list. name.Length > 4
                    // guards the Substring call. The four-character prefix test comes before the
                    // full comparison with text672, and the type must be the row recorded in
                    // HeaderIndex.
                    if (firstChar == 'g' && name.Length > 4 && name.Substring(0, 4) == text13 && i == knownTypes.HeaderIndex && name == text672)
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

    /// <summary>
    /// After each removal the scan restarts from the first namespace, because Remove shifts later
    /// items and the index would skip one. The loop ends after a full pass removes nothing.
    /// </summary>
    private void RemoveEmptyNamespaces()
    {
        TypeList namespaces = module.Children;
        bool removed;
        do
        {
            removed = false;
            for (int i = 0; i < namespaces.Count(); i++)
            {
                TreeItem namespaceNode = namespaces.GetItem(i);
                if (namespaceNode.Children.Count() == 0)
                {
                    namespaces.Remove(namespaceNode);
                    removed = true;
                    break;
                }
            }
        }
        while (removed);
    }

    /// <summary>
    /// For a namespace whose name is empty, drops each child whose name starts with neither a
    /// letter nor an underscore, restarting the scan after each removal. It then removes the
    /// namespace if nothing is left, or renames it to unnamedNamespaceName. For example, children
    /// "&lt;A&gt;" and "Helper" leave only "Helper". A child with an empty name would throw when
    /// its first char is read.
    /// </summary>
    private void CleanUnnamedNamespace()
    {
        TypeList namespaces = module.Children;
        for (int i = 0; i < namespaces.Count(); i++)
        {
            TreeItem namespaceNode = namespaces.GetItem(i);
            if (namespaceNode.Name == "")
            {
                TypeList children = namespaceNode.Children;
                bool removed;
                do
                {
                    removed = false;
                    for (int j = 0; j < children.Count(); j++)
                    {
                        TreeItem child = children.GetItem(j);
                        char firstChar = child.Name[0];
                        if (!char.IsLetter(firstChar) && firstChar != '_')
                        {
                            children.Remove(child);
                            removed = true;
                            break;
                        }
                    }
                }
                while (removed);
                if (children.Count() == 0)
                {
                    namespaces.Remove(namespaceNode);
                }
                else
                {
                    namespaceNode.Name = unnamedNamespaceName;
                }
            }
        }
    }

    private void RemoveEnumValueFields()
    {
        this.RemoveValueFields(module, false);
    }

    /// <summary>
    /// Walks the tree depth first; isEnum is true only when item itself is a FieldNode. Under such
    /// an item, the first child named enumValueFieldName is removed and the scan of that item's
    /// children stops there. Elsewhere every child is visited recursively.
    /// </summary>
    private void RemoveValueFields(TreeItem item, bool isEnum)
    {
        TypeList children = item.Children;
        for (int i = 0; i < children.Count(); i++)
        {
            TreeItem child = children.GetItem(i);
            if (isEnum && child.Name == enumValueFieldName)
            {
                children.Remove(child);
                return;
            }
            this.RemoveValueFields(child, child is FieldNode);
        }
    }

    /// <summary>
    /// Decodes a compressed unsigned integer from the shared reader; the first byte's top bits set
    /// the length. A clear top bit means one byte. Top bits 10 mean two bytes carrying 14 value
    /// bits. Top bits 11 mean four bytes: the low 5 bits of the first plus three more bytes. For
    /// example, 0x03 gives 3, 0x80 0x80 gives 128, and 0xC0 0x00 0x40 0x00 gives 16384.
    /// </summary>
    private int ReadCompressed()
    {
        byte firstByte = reader.ReadByte();
        if ((firstByte & 128) == 0)
        {
            return firstByte;
        }
        byte secondByte = reader.ReadByte();
        if ((firstByte & 64) == 0)
        {
            firstByte &= 63;
            return (firstByte << 8) + secondByte;
        }
        byte thirdByte = reader.ReadByte();
        byte fourthByte = reader.ReadByte();
        firstByte &= 31;
        return (firstByte << 24) + (secondByte << 16) + (thirdByte << 8) + fourthByte;
    }

    /// <summary>
    /// Maps signature element-type bytes to ElementType. Unlisted codes such as 19, 21 or 30 return
    /// Invalid rather than throwing.
    /// </summary>
    private ElementType GetElementType(byte code)
    {
        switch (code)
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

    /// <summary>
    /// Reads a compressed coded index whose low two bits pick the table and whose remaining bits
    /// give the row. Tag 0 is a TypeDef and tag 1 a TypeRef, and both also set pendingKind for
    /// ReadTypeArgument. Tag 2 is a TypeSpec and leaves pendingKind alone; tag 3 throws
    /// SignatureException. For example, 73 has tag 1 and row 18.
    /// </summary>
    private void ReadTypeDefOrRef()
    {
        int index = this.ReadCompressed();
        int tag = index & 3;
        index >>= 2;
        if (tag == 0)
        {
            this.pendingKind = Token.DefinedTypeName;
            this.operand.kind = Token.DefinedType;
            this.operand.argument = index;
            return;
        }
        if (tag == 1)
        {
            this.pendingKind = Token.ReferencedTypeName;
            this.operand.kind = Token.ReferencedType;
            this.operand.argument = index;
            return;
        }
        if (tag != 2)
        {
            throw new SignatureException();
        }
        this.operand.kind = Token.SpecType;
        this.operand.argument = index;
    }

    /// <summary>
    /// Counts one more repetition and continues with the modified type, so N repeated prefixes add
    /// N to repeatCount.
    /// </summary>
    private void ReadRepeated()
    {
        this.operand.repeatCount += 1;
        this.ReadModifiedType();
    }

    /// <summary>
    /// Records the modifier, then reads the type it applies to.
    /// </summary>
    private void ReadUnaligned()
    {
        this.operand.hasUnaligned = true;
        this.ReadModifiedType();
    }

    /// <summary>
    /// Records the modifier, then reads the type it applies to.
    /// </summary>
    private void ReadVolatile()
    {
        this.operand.hasVolatile = true;
        this.ReadModifiedType();
    }

    /// <summary>
    /// Steps the reader back one byte, so the element-type byte the caller already consumed is
    /// re-read and included from start. A vector adds 1 to depth and an array shape adds 2. If
    /// depth ends at exactly 1, the operand takes pendingKind; otherwise it keeps the bytes from
    /// start to the current position as a raw signature. pendingKind is cleared first so a value
    /// left by an earlier call is not used.
    /// </summary>
    private void ReadTypeArgument()
    {
        this.depth = 0;
        this.pendingKind = Token.Unknown;
        reader.Skip(-1);
        int start = reader.Position;
        byte elementType = reader.ReadByte();
        if (elementType == 20)
        {
            this.ReadArrayShape();
        }
        if (elementType == 29)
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

    /// <summary>
    /// After the element type it reads the rank, the count of sizes and each size, then the count
    /// of lower bounds and each bound, all compressed. This only moves past them; nothing is kept.
    /// </summary>
    private void ReadArrayShape()
    {
        this.depth += 2;
        this.ReadElementType();
        this.ReadCompressed();
        int sizeCount = this.ReadCompressed();
        for (int i = 0; i < sizeCount; i++)
        {
            this.ReadCompressed();
        }
        int lowBoundCount = this.ReadCompressed();
        for (int j = 0; j < lowBoundCount; j++)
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

    /// <summary>
    /// For each method row, translates the body position through segments; -1 means the method has
    /// no body. A header byte whose low two bits are 2 is a tiny header with the code size in its
    /// upper six bits: 0x1A gives 6 bytes of code. Otherwise a fat header is read: its More
    /// Sections bit 8, then, after three skipped bytes, the code size and local-signature token.
    /// Failures become the method's status, so one bad body does not stop the loop.
    /// </summary>
    private void ReadMethodBodies()
    {
        System.Collections.ArrayList rows = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryTable.EntryRecord method = rows[i] as EntryTable.EntryRecord;
            try
            {
                int bodyOffset = segments.Translate(lookups.Offsets[i]);
                if (bodyOffset == -1)
                {
                    method.SetSource(LoadStatus.NoBody);
                }
                else
                {
                    reader.SetPosition(bodyOffset);
                    byte header = reader.ReadByte();
                    if ((header & 3) == 2)
                    {
                        int size = header >> 2;
                        method.Payload = reader.ReadBytes(size);
                        // No ReadLocals call is made for a tiny body, so Extent gets the current
                        // count of the records.Locals entries held in attributes.
                        method.Extent = attributes.entries.Count;
                    }
                    else
                    {
                        bool hasMoreSections = (header & 8) != 0;
                        // Skips the second flags byte and the two-byte max-stack value.
                        reader.Position += 3;
                        int codeSize = reader.ReadInt32();
                        // The token's top byte is the table tag, so masking with 16777215 leaves
                        // the StandAloneSig row; 0 means no locals.
                        int localsRow = reader.ReadInt32() & 16777215;
                        method.Payload = reader.ReadBytes(codeSize);
                        if (hasMoreSections)
                        {
                            // Clause failures are caught on their own, so the body is still
                            // decoded even when its exception sections cannot be read.
                            try
                            {
                                this.ReadExceptionClauses(method, codeSize);
                            }
                            catch (LoadException ex)
                            {
                                method.SetSource(ex.Status);
                            }
                        }
                        if (localsRow > 0)
                        {
                            this.ReadLocals(method, localsRow);
                        }
                    }
                    // Decoding runs for both header forms. A LoadException keeps its own status,
                    // and any other exception becomes DecodeFailed; neither stops the loop.
                    try
                    {
                        this.DecodeBody(method.Payload);
                    }
                    catch (LoadException ex)
                    {
                        method.SetSource(ex.Status);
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

    /// <summary>
    /// Sections start on a 4-byte boundary after the code, so 4 - codeSize % 4 padding bytes are
    /// skipped when the remainder is not zero; codeSize 13 skips 3. Each section's flags byte says
    /// whether another section follows (bit 128) and whether it uses the fat layout (bit 64).
    /// Clauses are appended to records.Clauses; Limit holds the first new index and Rank the number
    /// added.
    /// </summary>
    private void ReadExceptionClauses(EntryTable.EntryRecord method, int codeSize)
    {
        int remainder = codeSize % 4;
        if (remainder != 0)
        {
            for (int i = 0; i < 4 - remainder; i++)
            {
                reader.ReadByte();
            }
        }
        bool moreSections = true;
        RangeTable clauseTable = records.Clauses;
        method.Limit = clauseTable.entries.Count;
        while (moreSections)
        {
            byte sectionFlags = reader.ReadByte();
            moreSections = ((sectionFlags & 128) != 0);
            if ((sectionFlags & 64) == 0)
            {
                // Small layout: the size byte includes the 4-byte section header and each clause
                // takes 12 bytes, so a size of 28 gives 2 clauses. The two bytes after it are
                // skipped.
                int clauseCount = ((int)reader.ReadByte() - 4) / 12;
                reader.ReadInt16();
                while (clauseCount > 0)
                {
                    ushort clauseFlags = reader.ReadUInt16();
                    ushort tryOffset = reader.ReadUInt16();
                    byte tryLength = reader.ReadByte();
                    ushort handlerOffset = reader.ReadUInt16();
                    byte handlerLength = reader.ReadByte();
                    uint classToken = reader.ReadUInt32();
                    clauseTable.Add(method, clauseFlags, tryOffset, tryLength, handlerOffset, handlerLength, classToken);
                    clauseCount--;
                }
            }
            else
            {
                // Fat layout: a three-byte little-endian size, which again includes the 4-byte
                // header, with 24 bytes per clause; a size of 52 gives 2 clauses.
                int clauseCount = (int)reader.ReadByte();
                clauseCount += ((int)reader.ReadByte() << 8);
                clauseCount += ((int)reader.ReadByte() << 16);
                clauseCount = (clauseCount - 4) / 24;
                while (clauseCount > 0)
                {
                    uint clauseFlags = reader.ReadUInt32();
                    int tryOffset = reader.ReadInt32();
                    int tryLength = reader.ReadInt32();
                    int handlerOffset = reader.ReadInt32();
                    int handlerLength = reader.ReadInt32();
                    uint classToken = reader.ReadUInt32();
                    clauseTable.Add(method, clauseFlags, tryOffset, tryLength, handlerOffset, handlerLength, classToken);
                    clauseCount--;
                }
            }
        }
        method.Rank = (short)(clauseTable.entries.Count - method.Limit);
    }

    /// <summary>
    /// Maps constant type codes to value tokens. Code 18 maps to NullValue, and any code not listed
    /// gives Unknown.
    /// </summary>
    private Token GetConstantToken(byte code)
    {
        switch (code)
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
        // Caches records.Descriptors' list in descriptors for the readers that follow.
        this.descriptors = records.Descriptors.entries;
        this.ReadAssemblyInfo();
        this.ReadMarshalInfo();
        this.ReadLayouts();
        this.AddMarshalAnnotations();
        this.ReadSecurity();
    }

    /// <summary>
    /// Reads only row 1 of the Assembly table, and only when the table holds more than row 0. The
    /// name is stored as an intern index.
    /// </summary>
    private void ReadAssemblyInfo()
    {
        System.Collections.ArrayList rows = tables.AssemblyTable.Entries;
        if (rows.Count > 1)
        {
            RowTable.RowRecord assembly = rows[1] as RowTable.RowRecord;
            AssemblyInfo info = module.assemblyInfo;
            info.HashAlgorithm = assembly.HashAlgId;
            info.MajorVersion = assembly.MajorVersion;
            info.MinorVersion = assembly.MinorVersion;
            info.BuildNumber = assembly.BuildNumber;
            info.NameIndex = this.ReadName(assembly.Name);
        }
    }

    /// <summary>
    /// Each method whose IsInternalCall is true gets one Marshal annotation, and its list is
    /// created on first use.
    /// </summary>
    private void AddMarshalAnnotations()
    {
        System.Collections.ArrayList rows = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            EntryTable.EntryRecord method = rows[i] as EntryTable.EntryRecord;
            if (method.IsInternalCall())
            {
                AnnotationList.Annotation annotation = new AnnotationList.Annotation();
                annotation.Kind = AnnotationKind.Marshal;
                if (this.methodAnnotations[i] == null)
                {
                    this.methodAnnotations[i] = new System.Collections.ArrayList();
                }
                this.methodAnnotations[i].Add(annotation);
            }
        }
    }

    /// <summary>
    /// hasLayout is allocated first because ReadClassLayouts sets entries in it. Each step after it
    /// appends annotations and, for the layout-style ones, entries to records.Layouts.
    /// </summary>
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

    /// <summary>
    /// Reads one flag word per row from lookups.Weights, indexed like the Param rows. Bit 1 adds a
    /// TypeSpec annotation. Bit 2 sets bit 2 in the row's own Flags when HasFirstFlag is true, and
    /// otherwise adds a MethodSignature annotation. A row with both bits can get two annotations.
    /// </summary>
    private void AddParamAnnotations()
    {
        ushort[] flagsArray = lookups.Weights;
        System.Collections.ArrayList rows = records.Params.entries;
        for (int i = 1; i < flagsArray.Length; i++)
        {
            ushort paramFlags = flagsArray[i];
            if ((paramFlags & 1) != 0)
            {
                AnnotationList.Annotation annotation = new AnnotationList.Annotation();
                annotation.Kind = AnnotationKind.TypeSpec;
                if (this.paramAnnotations[i] == null)
                {
                    this.paramAnnotations[i] = new System.Collections.ArrayList();
                }
                this.paramAnnotations[i].Add(annotation);
            }
            if ((paramFlags & 2) != 0)
            {
                FlagRecordCollection.FlagRecord param = rows[i] as FlagRecordCollection.FlagRecord;
                if (param.HasFirstFlag())
                {
                    param.Flags |= 2;
                }
                else
                {
                    AnnotationList.Annotation annotation = new AnnotationList.Annotation();
                    annotation.Kind = AnnotationKind.MethodSignature;
                    if (this.paramAnnotations[i] == null)
                    {
                        this.paramAnnotations[i] = new System.Collections.ArrayList();
                    }
                    this.paramAnnotations[i].Add(annotation);
                }
            }
        }
    }

    /// <summary>
    /// Takes bits 16 and 17 of the flags: 1 gives Unicode, 2 gives Auto, and 0 or 3 give Ansi. For
    /// example, 0x20000 yields 2, so Auto.
    /// </summary>
    private CharSetKind GetCharSet(uint typeFlags)
    {
        uint charSet = (typeFlags & 196608u) >> 16;
        if (charSet == 1u)
        {
            return CharSetKind.Unicode;
        }
        if (charSet != 2u)
        {
            return CharSetKind.Ansi;
        }
        return CharSetKind.Auto;
    }

    /// <summary>
    /// Index is the current Layouts count, which is the slot of the entry the caller adds right
    /// afterwards. Each caller must add exactly one entry per annotation to keep the two paired.
    /// </summary>
    private AnnotationList.Annotation CreateLayoutAnnotation()
    {
        return new AnnotationList.Annotation
        {
            Kind = AnnotationKind.UnmanagedBlob,
            Index = records.Layouts.entries.Count
        };
    }

    /// <summary>
    /// Each ClassLayout row gives a Kind 0 entry with the class size and packing. The layout kind
    /// comes from the type's flags: bit 8 gives 2, else bit 16 gives 1, else 0; flags 24 has both
    /// and gives 2. The char set comes from GetCharSet. The annotation is added to the parent
    /// TypeDef's list, and the type is marked in hasLayout.
    /// </summary>
    private void ReadClassLayouts()
    {
        uint[] flagsArray = lookups.Checksums;
        System.Collections.ArrayList rows = tables.ClassLayoutTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            RecordTable.RecordEntry layout = rows[i] as RecordTable.RecordEntry;
            LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
            entry.Kind = 0;
            entry.Value = layout.ClassSize;
            entry.Extra = layout.PackingSize;
            int typeIndex = layout.Parent;
            this.hasLayout[typeIndex] = true;
            uint typeFlags = flagsArray[typeIndex];
            if ((typeFlags & 8u) != 0u)
            {
                entry.LayoutKind = 2;
            }
            else if ((typeFlags & 16u) != 0u)
            {
                entry.LayoutKind = 1;
            }
            else
            {
                entry.LayoutKind = 0;
            }
            entry.CharSet = this.GetCharSet(typeFlags);
            AnnotationList.Annotation annotation = this.CreateLayoutAnnotation();
            if (this.typeAnnotations[typeIndex] == null)
            {
                this.typeAnnotations[typeIndex] = new System.Collections.ArrayList();
            }
            this.typeAnnotations[typeIndex].Add(annotation);
            records.Layouts.entries.Add(entry);
        }
    }

    /// <summary>
    /// Each FieldLayout row gives a Kind 1 entry holding the field offset, annotated on that
    /// field's row.
    /// </summary>
    private void ReadFieldLayouts()
    {
        System.Collections.ArrayList rows = tables.FieldLayoutTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            PairTable.Pair pair = rows[i] as PairTable.Pair;
            LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
            entry.Kind = 1;
            entry.Value = pair.offset;
            AnnotationList.Annotation annotation = this.CreateLayoutAnnotation();
            int fieldIndex = pair.field;
            if (this.fieldAnnotations[fieldIndex] == null)
            {
                this.fieldAnnotations[fieldIndex] = new System.Collections.ArrayList();
            }
            this.fieldAnnotations[fieldIndex].Add(annotation);
            records.Layouts.entries.Add(entry);
        }
    }

    /// <summary>
    /// Each ImplMap row gives a Kind 3 entry annotated on its method. Value is the interned
    /// module-reference name. Extra is the interned import name, set only when it differs from the
    /// method's own name.
    /// </summary>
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
            ModuleRefList.ModuleRefRow moduleRef = moduleRefs[import.ImportScope] as ModuleRefList.ModuleRefRow;
            entry.Value = this.ReadName(moduleRef.NameOffset);
            string importName = this.ReadString(import.ImportNameIndex);
            int methodIndex = import.MemberForwardedIndex;
            EntryTable.EntryRecord method = methods[methodIndex] as EntryTable.EntryRecord;
            if (names.GetAt(method.ResourceId) != importName)
            {
                entry.Extra = names.Intern(importName);
            }
            ushort importFlags = import.MappingFlags;
            // Mask 6 picks the char set, with 0 also meaning Ansi, and bit 64 sets SetLastError.
            // Bits 8 to 10 pick the calling convention, where 2 and unlisted values give 0. For
            // example, flags 0x244 yield Unicode, SetLastError true, and (0x200 >> 8) = 2, so
            // convention 0.
            switch (importFlags & 6)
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
            if ((importFlags & 64) != 0)
            {
                entry.SetLastError = true;
            }
            else
            {
                entry.SetLastError = false;
            }
            switch ((importFlags & 1792) >> 8)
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
            AnnotationList.Annotation annotation = this.CreateLayoutAnnotation();
            if (this.methodAnnotations[methodIndex] == null)
            {
                this.methodAnnotations[methodIndex] = new System.Collections.ArrayList();
            }
            this.methodAnnotations[methodIndex].Add(annotation);
            records.Layouts.entries.Add(entry);
        }
    }

    /// <summary>
    /// Reads only resources whose Implementation row is 0. Their data sits at the translated
    /// resources position plus Offset and starts with a 4-byte length. Each is stored with its
    /// interned name. ReadResourceTypes runs once afterwards, and only if some resource's name
    /// equals text696.
    /// </summary>
    private void ReadManifestResources()
    {
        int start = segments.Translate(context.Header.ResourcesRva);
        bool found = false;
        System.Collections.ArrayList rows = tables.ManifestResourceTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            ManifestResourceTable.ResourceRecord resource = rows[i] as ManifestResourceTable.ResourceRecord;
            if (resource.ImplementationRow == 0)
            {
                BinaryBlobCollection.BlobEntry blob = new BinaryBlobCollection.BlobEntry();
                string name = this.ReadString(resource.Name);
                if (!found && name == text696)
                {
                    found = true;
                }
                blob.Id = names.Intern(name);
                reader.SetPosition(start + resource.Offset);
                int length = reader.ReadInt32();
                blob.Data = reader.ReadBytes(length);
                records.Resources.entries.Add(blob);
            }
        }
        if (found)
        {
            this.ReadResourceTypes();
        }
    }

    /// <summary>
    /// Skipped when the module's lowercase name equals text586 or text97. Otherwise it turns full
    /// type names on for the duration and runs the reflection steps in order. Assemblies must be
    /// loaded before TypeRefs resolve, and ResolveRefTypes fills refTypes before the member pass
    /// reads it.
    /// </summary>
    private void ResolveWithReflection()
    {
        string moduleName = module.Name.ToLower();
        if (moduleName == text586 || moduleName == text97)
        {
            return;
        }
        this.refTypes = new System.Type[records.TypeRefs.entries.Count];
        this.defTypes = new System.Type[records.TypeDefs.entries.Count];
        bool fullNames = DisplayOptions.FullNames();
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
            DisplayOptions.FullNames(fullNames);
        }
        // After the pass the assemblies and type arrays are dropped, so no later step can reach
        // them.
        this.references = null;
        this.loadedAssembly = null;
        this.helperAssembly = null;
        this.refTypes = null;
        this.defTypes = null;
    }

    /// <summary>
    /// Makes the module's folder the current directory for the duration and puts the old one back
    /// in finally. Each AssemblyRef is loaded by partial name, then from that folder with
    /// assemblyFileExtension appended. references is indexed by AssemblyRef row, and a load that
    /// throws leaves a null slot with IsLoaded false. A reference named text586 or text97 becomes
    /// helperAssembly, which can be null.
    /// </summary>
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
                string assemblyName = names.GetAt(reference.NameIndex);
                try
                {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadWithPartialName(assemblyName);
                    if (assembly == null)
                    {
                        assembly = System.Reflection.Assembly.LoadFrom(directoryName + assemblyName + assemblyFileExtension);
                    }
                    if (assembly != null)
                    {
                        this.references[i] = assembly;
                        reference.IsLoaded = true;
                    }
                }
                catch
                {
                    this.references[i] = null;
                    reference.IsLoaded = false;
                }
                if (assemblyName == text586 || assemblyName == text97)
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

    /// <summary>
    /// For MemberRefs whose parent is a resolved TypeRef, asks reflection for a method with the
    /// same name and parameter types, and sets bit 2 when it is static. If no method is found, or
    /// GetMethod throws (for example on an ambiguous match), bit 2 can still come from the name. A
    /// name over three characters starting with text699 sets it, as does a pair IsKnownStaticMember
    /// matches. Rows whose parameter types cannot all be resolved are skipped.
    /// </summary>
    private void ResolveStaticMemberRefs()
    {
        System.Collections.ArrayList rows = records.MemberRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            ModifierTable.ModifierEntry memberRef = rows[i] as ModifierTable.ModifierEntry;
            string name = names.GetAt(memberRef.NameIndex);
            // Only a member of a type reference (parent table 1) has a runtime type here.
            System.Type type = memberRef.SubFlags == 1 ? this.refTypes[memberRef.DefinitionIndex] : null;
            if (type != null)
            {
                // The row's Size and Rank serve as the first ParamTypes row and the parameter
                // count.
                System.Type[] parameterTypes = this.GetRefParameterTypes(memberRef.Size, (int)memberRef.Rank);
                if (parameterTypes != null)
                {
                    System.Reflection.MethodInfo method = null;
                    try
                    {
                        method = type.GetMethod(name, this.lookupFlags, null, this.callingConvention, parameterTypes, null);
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
                    else if (name.Length > 3 && name.StartsWith(text699))
                    {
                        memberRef.Flags |= 2;
                    }
                    else if (name != constructorName && this.IsKnownStaticMember(type, name))
                    {
                        memberRef.Flags |= 2;
                    }
                }
            }
        }
    }

    private bool IsKnownStaticMember(System.Type type, string memberName)
    {
        string typeName = type.Name;
        return (typeName == "CompressedStack" && memberName == "GetCompressedStack") || (typeName == "SecurityManager" && memberName == "GetZoneAndOrigin");
    }

    /// <summary>
    /// Resolves count parameter types from records.ParamTypes, starting at start. By-ref entries go
    /// through ResolveSpecType and others through ResolveElementType. Returns null as soon as one
    /// cannot be resolved, so callers skip the lookup; count 0 gives an empty array.
    /// </summary>
    private System.Type[] GetRefParameterTypes(int start, int count)
    {
        System.Type[] parameterTypes = new System.Type[count];
        System.Collections.ArrayList rows = records.ParamTypes.entries;
        for (int i = 0; i < count; i++)
        {
            DataRecordTable.DataRecord paramType = rows[start + i] as DataRecordTable.DataRecord;
            System.Type type;
            if (paramType.IsByRef())
            {
                type = this.ResolveSpecType(paramType.TypeKind, paramType.TypeRow);
            }
            else
            {
                type = this.ResolveElementType(paramType.TypeKind, paramType.TypeRow);
            }
            if (type == null)
            {
                return null;
            }
            parameterTypes[i] = type;
        }
        return parameterTypes;
    }

    /// <summary>
    /// Looks only at types with none of the 12304 mask bits set, and only at their non-abstract
    /// virtual methods. The mask includes 4096 and 8192, which MarkTypeKinds sets later in Rewrite.
    /// The runtime type is loaded once per type, on the first such method. A method whose
    /// GetBaseDefinition is declared in a type with a different full name gets bit 128.
    /// </summary>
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
                bool typePending = true;
                System.Type type = null;
                for (int j = 0; j < typeRow.SmallTagC; j++)
                {
                    EntryTable.EntryRecord method = methods[methodStart + j] as EntryTable.EntryRecord;
                    if (!method.IsAbstract() && method.IsVirtual())
                    {
                        if (typePending)
                        {
                            if (this.defTypes[i] != null)
                            {
                                type = this.defTypes[i];
                            }
                            else
                            {
                                type = this.LoadType(typeRow, i);
                            }
                            typePending = false;
                        }
                        else
                        {
                            type = this.defTypes[i];
                        }
                        if (type != null)
                        {
                            // The method's Start and Layer serve as the first Param row and the
                            // parameter count.
                            System.Type[] parameterTypes = this.GetParameterTypes(method.Start, (int)method.Layer);
                            if (parameterTypes != null)
                            {
                                System.Reflection.MethodInfo methodInfo = null;
                                try
                                {
                                    methodInfo = type.GetMethod(names.GetAt(method.ResourceId), this.lookupFlags, null, this.callingConvention, parameterTypes, null);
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

    /// <summary>
    /// Works like GetRefParameterTypes but over Param rows. Category and Length serve as the kind
    /// and row, and HasFirstFlag chooses ResolveSpecType.
    /// </summary>
    private System.Type[] GetParameterTypes(int start, int count)
    {
        System.Type[] parameterTypes = new System.Type[count];
        System.Collections.ArrayList rows = records.Params.entries;
        for (int i = 0; i < count; i++)
        {
            FlagRecordCollection.FlagRecord param = rows[start + i] as FlagRecordCollection.FlagRecord;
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
            parameterTypes[i] = type;
        }
        return parameterTypes;
    }

    /// <summary>
    /// Looks the type up in the loaded module by formatted name, using the nested-name form when
    /// the node's IsStatic is true. Any failure, including a null loadedAssembly, yields null, and
    /// that null is cached in defTypes as well.
    /// </summary>
    private System.Type LoadType(TableBuilder.MethodEntry typeRow, int typeIndex)
    {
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
        this.defTypes[typeIndex] = type;
        return type;
    }

    /// <summary>
    /// Does the same lookup with text681 appended to the name; the result is not cached.
    /// </summary>
    private System.Type GetProviderType(int typeIndex)
    {
        TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[typeIndex] as TableBuilder.MethodEntry;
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

    /// <summary>
    /// Cached variant of LoadType: a stored type is returned without another lookup, but a null
    /// result is looked up again on the next call.
    /// </summary>
    private System.Type GetDefinedType(int typeIndex)
    {
        if (this.defTypes[typeIndex] != null)
        {
            return this.defTypes[typeIndex];
        }
        TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[typeIndex] as TableBuilder.MethodEntry;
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
        this.defTypes[typeIndex] = type;
        return type;
    }

    /// <summary>
    /// Looks up the plain formatted name with ArrayBracketTokens.BracketText appended, never the
    /// nested form; the result is not cached.
    /// </summary>
    private System.Type GetSuffixedType(int typeIndex)
    {
        TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[typeIndex] as TableBuilder.MethodEntry;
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

    /// <summary>
    /// Builds the text for an array signature blob in items, one slot per part. It writes the last
    /// slot first, then the others in order. For a vector of vectors of Int32 the slots are 0
    /// (outer brackets), 1 (empty), 2 (inner brackets) and 3 (the Int32 name). The write order 3,
    /// 0, 1, 2 gives the element name followed by two bracket pairs.
    /// </summary>
    private void FormatBlob(int blobIndex)
    {
        ByteBlobTable.ByteBlobEntry blobEntry = records.Blobs.entries[blobIndex] as ByteBlobTable.ByteBlobEntry;
        blobReader.Buffer = blobEntry.Data;
        items.Reset();
        byte elementType = blobReader.ReadByte();
        if (elementType == 20)
        {
            this.ReadArray();
        }
        if (elementType == 29)
        {
            this.ReadSzArray();
        }
        int last = items.GetCount() - 1;
        writer.Write(items.GetItem(last));
        for (int i = 0; i < last; i++)
        {
            writer.Write(items.GetItem(i));
        }
    }

    /// <summary>
    /// The brackets go on the slot appended before the element was read, so they end up after the
    /// element name in FormatBlob's output.
    /// </summary>
    private void ReadSzArray()
    {
        int j = items.Append();
        this.ReadElement();
        items.AddOperand(j, SyntaxTokens.BracketOpen);
        items.AddOperand(j, SyntaxTokens.BracketClose);
    }

    /// <summary>
    /// The bracket pair gets rank - 1 separators, all on the array's own slot: rank 3 gives an open
    /// bracket, two separators and a close bracket.
    /// </summary>
    private void ReadArray()
    {
        int i = items.Append();
        this.ReadElement();
        int rank = this.ReadCompressed();
        int lastDimension = rank - 1;
        int sizeCount = this.ReadCompressed();
        for (int j = 0; j < sizeCount; j++)
        {
            this.ReadBlobCompressed();
        }
        int lowBoundCount = this.ReadCompressed();
        for (int k = 0; k < lowBoundCount; k++)
        {
            this.ReadBlobCompressed();
        }
        items.AddOperand(i, SyntaxTokens.BracketOpen);
        for (int dimension = 0; dimension < rank; dimension++)
        {
            if (dimension < lastDimension)
            {
                items.AddOperand(i, SyntaxTokens.ListSeparator);
            }
        }
        items.AddOperand(i, SyntaxTokens.BracketClose);
    }

    /// <summary>
    /// Always appends one slot first. Primitive codes put their name in it, while class, array,
    /// vector and pointer-sized cases append slots of their own and leave it empty. Codes 15, 16,
    /// 19, 21, 23, 26 and 27, and unknown codes, add nothing more.
    /// </summary>
    private void ReadElement()
    {
        int slot = items.Append();
        byte elementType = blobReader.ReadByte();
        switch (elementType)
        {
            case 2:
                items.AddOperand(slot, PrimitiveNames.BooleanName);
                return;
            case 3:
                items.AddOperand(slot, PrimitiveNames.CharName);
                return;
            case 4:
                items.AddOperand(slot, PrimitiveNames.SByteName);
                return;
            case 5:
                items.AddOperand(slot, PrimitiveNames.ByteName);
                return;
            case 6:
                items.AddOperand(slot, PrimitiveNames.Int16Name);
                return;
            case 7:
                items.AddOperand(slot, PrimitiveNames.UInt16Name);
                return;
            case 8:
                items.AddOperand(slot, PrimitiveNames.Int32Name);
                return;
            case 9:
                items.AddOperand(slot, PrimitiveNames.UInt32Name);
                return;
            case 10:
                items.AddOperand(slot, PrimitiveNames.Int64Name);
                return;
            case 11:
                items.AddOperand(slot, PrimitiveNames.UInt64Name);
                return;
            case 12:
                items.AddOperand(slot, PrimitiveNames.SingleName);
                return;
            case 13:
                items.AddOperand(slot, PrimitiveNames.DoubleName);
                return;
            case 14:
                items.AddOperand(slot, PrimitiveNames.StringName);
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
                items.AddOperand(slot, PrimitiveNames.ObjectName);
                return;
            case 29:
                this.ReadSzArray();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Decodes a TypeDefOrRef coded index from the blob. Tag 0 formats a TypeDef name and sets
    /// resolvedKind 1. Tag 1 formats a TypeRef name, sets resolvedKind 2 and remembers the row in
    /// lastTypeRef. Other tags leave the new slot empty.
    /// </summary>
    private void ReadClassRef()
    {
        int slot = items.Append();
        int index = this.ReadBlobCompressed();
        int tag = index & 3;
        index >>= 2;
        if (tag == 0)
        {
            TableBuilder.MethodEntry typeRow = records.TypeDefs.entries[index] as TableBuilder.MethodEntry;
            items.AddOperand(slot, new ResourceName(NameBuilder.FormatTypeName(typeRow)));
            resolvedKind = 1;
            return;
        }
        if (tag != 1)
        {
            return;
        }
        TypeRefTable.TypeRefRow typeRef = records.TypeRefs.entries[index] as TypeRefTable.TypeRefRow;
        items.AddOperand(slot, new ResourceName(NameBuilder.FormatMemberName(typeRef)));
        resolvedKind = 2;
        lastTypeRef = index;
    }

    private void AppendIntPtr()
    {
        int slot = items.Append();
        items.AddOperand(slot, PrimitiveNames.IntPtrFullName);
    }

    private void AppendUIntPtr()
    {
        int slot = items.Append();
        items.AddOperand(slot, PrimitiveNames.UIntPtrFullName);
    }

    private void AppendTypedRef()
    {
        int slot = items.Append();
        items.AddOperand(slot, PrimitiveNames.TypedReferenceFullName);
    }

    /// <summary>
    /// Uses the same decoding as ReadCompressed, but reads from blobReader, whose buffer FormatBlob
    /// sets.
    /// </summary>
    private int ReadBlobCompressed()
    {
        byte firstByte = blobReader.ReadByte();
        if ((firstByte & 128) == 0)
        {
            return firstByte;
        }
        byte secondByte = blobReader.ReadByte();
        if ((firstByte & 64) == 0)
        {
            firstByte &= 63;
            return (firstByte << 8) + secondByte;
        }
        byte thirdByte = blobReader.ReadByte();
        byte fourthByte = blobReader.ReadByte();
        firstByte &= 31;
        return (firstByte << 24) + (secondByte << 16) + (thirdByte << 8) + fourthByte;
    }

    private void FinishTypes()
    {
        this.MarkTypeKinds();
    }

    /// <summary>
    /// An editable node gets bit 4096 and MarkEditableType; otherwise a draggable one gets bit 8192
    /// and MarkDraggableType. An exception for one type is swallowed, so the remaining types are
    /// still marked.
    /// </summary>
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

    /// <summary>
    /// Finds the first child named invokeMethodName, stores its child index in the type node's
    /// Modifiers and sets Category 3 on its definition. Nothing changes if no child has that name.
    /// </summary>
    private void MarkDraggableType(TableBuilder.MethodEntry type)
    {
        TypeList children = type.Node.Children;
        for (int i = 0; i < children.Count(); i++)
        {
            if (children.GetItem(i).Name == invokeMethodName)
            {
                (type.Node as DefinitionNode).Modifiers = (byte)i;
                (children.GetItem(i) as ModelNode).Definition.Category = 3;
                return;
            }
        }
    }

    private partial class OperandState
    {
        /// <summary>
        /// Set by ReadVolatile and ReadUnaligned respectively before the modified type is read.
        /// </summary>
        internal bool hasVolatile;
        internal bool hasUnaligned;
        /// <summary>
        /// Row number from ReadTypeDefOrRef, already stripped of its two tag bits.
        /// </summary>
        internal int argument;
        /// <summary>
        /// Incremented once per ReadRepeated call.
        /// </summary>
        internal byte repeatCount;
        /// <summary>
        /// Bytes kept by ReadTypeArgument when the operand ends as a raw signature.
        /// </summary>
        internal byte[] rawBytes;

        /// <summary>
        /// Returns every field to its starting value so the same object can serve the next operand.
        /// </summary>
        internal void Reset()
        {
            this.hasVolatile = false;
            this.hasUnaligned = false;
            this.kind = Token.Unknown;
            this.argument = 0;
            this.repeatCount = 0;
            this.rawBytes = null;
        }

        /// <summary>
        /// Leaves repeatCount and rawBytes at their defaults, 0 and null, which match what Reset
        /// sets.
        /// </summary>
        public OperandState()
        {
            this.hasVolatile = false;
            this.hasUnaligned = false;
            this.kind = Token.Unknown;
            this.argument = 0;
        }
    }
}
