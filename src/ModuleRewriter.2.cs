using System.Collections;

/// <summary>
/// The rest of ModuleRewriter: the steps that turn the metadata rows into tree items and fill
/// the records with names, signatures, constants, attributes and method bodies.
///
/// A type is kept as three values: its kind (a Token), a row in the table of that kind and a
/// modifier byte. Kind15..NativeUInt and TypedReference are the primitive types (no row); DefinedType and
/// ReferencedType a TypeDef or TypeRef row; SpecType a TypeSpec row (Signatures);
/// DefinedTypeName and ReferencedTypeName a one-dimensional array of such a type; RawSignature a
/// row of Blobs that holds the signature of any other array. The modifier byte holds the pointer
/// depth in its low 4 bits, 16 for a by-reference type, 32 for volatile and 64 for pinned.
/// </summary>
internal partial class ModuleRewriter
{
    private ExceptionClause[] clauses;
    private ImportSlot[] importSlots;
    private ImportSlot[] exportSlots;
    private ExportEntry[] operandCache;
    private Token pendingKind;
    private int resolvedKind;
    private StringBlock userStrings;
    // Property and event rows to their tree items.
    private Hashtable propertyNodes = new Hashtable();
    private Hashtable eventNodes = new Hashtable();

    private partial class OperandState
    {
        internal Token kind;
        internal bool isByRef;
    }

    // ---- heaps and tree --------------------------------------------------------------------

    /// <summary>
    /// Reads the user string heap, which the method bodies' ldstr operands point into.
    /// </summary>
    private void ReadHeaps()
    {
        int length = context.Heaps.ULength;
        userStrings = new StringBlock(secondHeapStart, length);
        if (length > 0)
        {
            userStrings.ReadStrings(reader);
        }
    }

    /// <summary>
    /// Makes the tree item of a type: interface, enum, struct, delegate or class, each in a plain
    /// and a nested form. Enum, struct and delegate are told by the type they extend. A class is a
    /// FieldItem (Emitter.WriteTypeHeader writes its abstract/sealed flags and base type), a struct a
    /// DefinitionEntry (DefinitionEmitter).
    /// </summary>
    private TreeItem CreateTypeNode(TableBuilder.MethodEntry type, bool nested)
    {
        DefinitionNode node;
        if ((type.FlagBits & 16) != 0)
        {
            node = nested ? new QuoteBlock() : new NullNode();
        }
        else if (this.Extends(type, knownTypes.ChildIndex))
        {
            node = nested ? new StaticFieldNode() : new FieldNode();
        }
        else if (this.Extends(type, knownTypes.NextIndex))
        {
            node = nested ? (DefinitionNode)new StaticDefinitionEntry() : new DefinitionEntry();
        }
        else if (this.Extends(type, knownTypes.PrevIndex))
        {
            node = nested ? new HeadingBlock() : new ContentBlock();
        }
        else
        {
            node = nested ? new FlaggedFieldItem() : new FieldItem();
        }
        node.Definition = type;
        type.Node = node;
        return node;
    }

    /// <summary>
    /// The known types are TypeRef rows, or TypeDef rows in the core library.
    /// </summary>
    private bool Extends(TableBuilder.MethodEntry type, int knownRow)
    {
        int table = module.isSystemModule ? 2 : 1;
        return knownRow > 0 && type.ExtendsTable == table && type.ExtendsIndex == knownRow;
    }

    /// <summary>
    /// Adds the methods of every type, after its fields: constructors first, then the others by
    /// name. SmallTagC becomes the method count, as SmallTagB is the field count.
    /// </summary>
    private void BuildMethodNodes()
    {
        ArrayList rows = records.TypeDefs.entries;
        ArrayList methods = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TableBuilder.MethodEntry typeRow = rows[i] as TableBuilder.MethodEntry;
            int start = typeRow.ExtraC;
            int end = i + 1 < rows.Count ? (rows[i + 1] as TableBuilder.MethodEntry).ExtraC : methods.Count;
            if (start < 1)
            {
                start = 1;
            }
            if (end > methods.Count)
            {
                end = methods.Count;
            }
            typeRow.SmallTagC = (short)(end > start ? end - start : 0);
            TreeItem typeNode = typeRow.Node;
            if (typeNode == null)
            {
                continue;
            }
            TypeList constructors = this.constructorList;
            TypeList others = this.methodList;
            for (int j = start; j < end; j++)
            {
                EntryTable.EntryRecord method = methods[j] as EntryTable.EntryRecord;
                string name = names.GetAt(method.ResourceId);
                if (name == constructorName || name == staticConstructorName)
                {
                    ProxyNode node = new ProxyNode();
                    node.Parent = typeNode;
                    node.Definition = method;
                    method.Node = node;
                    constructors.Add(node);
                }
                else
                {
                    others.Add(this.CreateMethodNode(method, typeNode));
                }
            }
            others.SortItems();
            typeNode.Children.AddRange(constructors);
            typeNode.Children.AddRange(others);
            constructors.Clear();
            others.Clear();
        }
    }

    /// <summary>
    /// Adds a property item (PooledNameSymbol, whose type ReadSignatures reads) for every Property
    /// row and an event item (ValueItem: its type is the kind Flags with the row Offset) for every
    /// Event row to the type that owns it.
    /// </summary>
    private void BuildPropertyNodes()
    {
        ArrayList typeRows = records.TypeDefs.entries;
        ArrayList maps = tables.PropertyMapTable.Entries;
        ArrayList properties = tables.Properties.Entries;
        for (int i = 1; i < maps.Count; i++)
        {
            PairListBlock.PairItem map = maps[i] as PairListBlock.PairItem;
            int end = i + 1 < maps.Count ? (maps[i + 1] as PairListBlock.PairItem).PropertyList : properties.Count;
            TreeItem typeNode = (typeRows[map.Parent] as TableBuilder.MethodEntry).Node;
            if (typeNode == null)
            {
                continue;
            }
            for (int j = map.PropertyList; j < end && j < properties.Count; j++)
            {
                PropertyTable.PropertyRow row = properties[j] as PropertyTable.PropertyRow;
                TreeItem item;
                // A property with parameters is an indexer (SavedItem, IndexerWriter).
                reader.SetPosition(blobStart + row.SignatureOffset);
                this.ReadCompressed();
                reader.ReadByte();
                if (this.ReadCompressed() > 0)
                {
                    SavedItem indexer = new SavedItem();
                    indexer.Access = (byte)row.Flags;
                    item = indexer;
                }
                else
                {
                    PooledNameSymbol property = new PooledNameSymbol();
                    property.NameIndex = this.ReadName(row.NameOffset);
                    property.Visibility = (byte)row.Flags;
                    item = property;
                }
                item.Parent = typeNode;
                propertyNodes[j] = item;
                this.propertyList.Add(item);
            }
            this.propertyList.SortItems();
            typeNode.Children.AddRange(this.propertyList);
            this.propertyList.Clear();
        }
        ArrayList eventMaps = tables.EventMapTable.Entries;
        ArrayList events = tables.EventTable.Entries;
        for (int i = 1; i < eventMaps.Count; i++)
        {
            IntPairListSerializer.IntPair map = eventMaps[i] as IntPairListSerializer.IntPair;
            int end = i + 1 < eventMaps.Count ? (eventMaps[i + 1] as IntPairListSerializer.IntPair).EventList : events.Count;
            TreeItem typeNode = (typeRows[map.Parent] as TableBuilder.MethodEntry).Node;
            if (typeNode == null)
            {
                continue;
            }
            for (int j = map.EventList; j < end && j < events.Count; j++)
            {
                RecordTableBuilder.Record row = events[j] as RecordTableBuilder.Record;
                ValueItem item = new ValueItem();
                item.NameId = this.ReadName(row.NameIndex);
                item.Flags = (byte)this.GetTypeKind(row.EventTypeTable);
                item.Offset = row.EventTypeIndex;
                item.Parent = typeNode;
                eventNodes[j] = item;
                this.eventList.Add(item);
            }
            this.eventList.SortItems();
            typeNode.Children.AddRange(this.eventList);
            this.eventList.Clear();
        }
    }

    private Token GetTypeKind(BlockKind table)
    {
        switch (table)
        {
            case BlockKind.TypeDef:
                return Token.DefinedType;
            case BlockKind.TypeRef:
                return Token.ReferencedType;
            case BlockKind.TypeSpec:
                return Token.SpecType;
            default:
                return Token.Unknown;
        }
    }

    /// <summary>
    /// Binds each member reference whose parent is one of the module's own types to the field or
    /// method item of that name.
    /// </summary>
    private void ResolveImportSlots()
    {
        ArrayList rows = tables.MemberRefs.Entries;
        ArrayList typeRows = records.TypeDefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            OperandTable.OperandEntry memberRef = rows[i] as OperandTable.OperandEntry;
            if (memberRef.ClassTable != 2 || memberRef.ClassIndex < 1 || memberRef.ClassIndex >= typeRows.Count)
            {
                continue;
            }
            TreeItem typeNode = (typeRows[memberRef.ClassIndex] as TableBuilder.MethodEntry).Node;
            if (typeNode == null)
            {
                continue;
            }
            string name = this.ReadString(memberRef.NameIndex);
            reader.SetPosition(blobStart + memberRef.SignatureIndex);
            this.ReadCompressed();
            bool isField = (reader.ReadByte() & 15) == 6;
            TypeList children = typeNode.Children;
            for (int j = 0; j < children.Count(); j++)
            {
                TreeItem child = children.GetItem(j);
                if (child.Name == name && (child is SymbolElement) == isField)
                {
                    this.SetImportSlot(i, child, isField ? BindingKind.Field : BindingKind.Method);
                    break;
                }
            }
        }
    }

    // ---- members --------------------------------------------------------------------------

    /// <summary>
    /// Marks every method that a MethodImpl row names as a body: it implements an interface
    /// member explicitly.
    /// </summary>
    private void LinkOverrides()
    {
        ArrayList rows = tables.MethodImplTable.Entries;
        ArrayList methods = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            MethodImplTable.MethodImplRow row = rows[i] as MethodImplTable.MethodImplRow;
            if (row.BodyTable == 6 && row.Body > 0 && row.Body < methods.Count)
            {
                (methods[row.Body] as EntryTable.EntryRecord).Flags |= 2097152u;
            }
        }
    }

    /// <summary>
    /// Moves the getter and setter of every property from its type under the property item.
    /// </summary>
    private void LinkProperties()
    {
        this.LinkAccessors(23, propertyNodes);
    }

    /// <summary>
    /// Moves the add, remove and raise methods of every event under the event item.
    /// </summary>
    private void LinkEvents()
    {
        this.LinkAccessors(20, eventNodes);
    }

    /// <summary>
    /// MethodSemantics rows: Semantics 1 setter, 2 getter, 8 adder, 16 remover, 32 raiser;
    /// AssociationTable the owner's table (20 Event, 23 Property) and AssociationIndex its row.
    /// </summary>
    private void LinkAccessors(int ownerTable, Hashtable owners)
    {
        ArrayList rows = tables.MethodSemanticsTable.Entries;
        ArrayList methods = records.Methods.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            SwitchTableSection.SwitchEntry row = rows[i] as SwitchTableSection.SwitchEntry;
            if (row.AssociationTable != ownerTable || row.Method < 1 || row.Method >= methods.Count)
            {
                continue;
            }
            TreeItem owner = owners[row.AssociationIndex] as TreeItem;
            TreeItem accessor = (methods[row.Method] as EntryTable.EntryRecord).Node;
            if (owner == null || accessor == null)
            {
                continue;
            }
            accessor.Parent.Children.Remove(accessor);
            accessor.Parent = owner;
            owner.Children.Add(accessor);
            // An event (ValueItem) notes its adder and its remover.
            ValueItem item = owner as ValueItem;
            if (item != null)
            {
                if ((row.Semantics & 8) != 0)
                {
                    item.IsLocked = true;
                }
                if ((row.Semantics & 16) != 0)
                {
                    item.IsHidden = true;
                }
            }
        }
    }

    // ---- method bodies ---------------------------------------------------------------------

    /// <summary>
    /// The locals of a fat body: a StandAloneSig row whose blob lists their types. They go to the
    /// attributes table; Extent is the first and Weight the count.
    /// </summary>
    private void ReadLocals(EntryTable.EntryRecord method, int signatureRow)
    {
        ArrayList signatures = tables.StandAloneSigTable.Entries;
        method.Extent = attributes.entries.Count;
        if (signatureRow < 1 || signatureRow >= signatures.Count)
        {
            return;
        }
        ListEntryTable.ListEntryItem signature = signatures[signatureRow] as ListEntryTable.ListEntryItem;
        int position = reader.Position;
        reader.SetPosition(blobStart + signature.SignatureIndex);
        this.ReadCompressed();
        if (reader.ReadByte() != 7)
        {
            reader.SetPosition(position);
            return;
        }
        int count = this.ReadCompressed();
        for (int i = 0; i < count; i++)
        {
            AttributeTable.AttributeEntry local = new AttributeTable.AttributeEntry();
            // NameIndex is the local's name in the name table (V_0, V_1 ... as the IL listing names it).
            local.NameIndex = names.Intern(LabelInstruction.GetVariableName(i).ToString());
            this.ReadTypeInto(out local.Kind, out local.TypeRow, out local.Modifiers);
            attributes.entries.Add(local);
        }
        method.Weight = (short)count;
        reader.SetPosition(position);
    }

    /// <summary>
    /// Walks the IL once. A string operand (ldstr) points into the user string heap, which is not
    /// kept, so it is replaced by 0x70000000 plus the string's index in the name table. An unknown
    /// opcode or an operand running past the body ends the walk with DecodeFailed.
    /// </summary>
    private void DecodeBody(byte[] body)
    {
        if (body == null)
        {
            return;
        }
        int position = 0;
        while (position < body.Length)
        {
            int code = body[position++];
            if (code == 254)
            {
                if (position >= body.Length)
                {
                    throw new LoadException((int)LoadStatus.DecodeFailed);
                }
                code = 65024 | body[position++];
            }
            object found = FlowGraphBuilder.OperandTypes[code];
            if (found == null)
            {
                throw new LoadException((int)LoadStatus.DecodeFailed);
            }
            int size = GetOperandSize((System.Reflection.Emit.OperandType)found);
            if (size == -1)
            {
                // switch: a count, then that many 4-byte targets.
                int count = System.BitConverter.ToInt32(body, position);
                size = 4 + count * 4;
            }
            if (position + size > body.Length)
            {
                throw new LoadException((int)LoadStatus.DecodeFailed);
            }
            if (code == 114)
            {
                int offset = System.BitConverter.ToInt32(body, position) & 16777215;
                int index = names.Intern(userStrings.GetString(offset));
                byte[] token = System.BitConverter.GetBytes(1879048192 | index);
                System.Array.Copy(token, 0, body, position, 4);
            }
            position += size;
        }
    }

    /// <summary>
    /// Operand size of an opcode of this operand type (FlowGraphBuilder.OperandTypes); -1 for
    /// switch.
    /// </summary>
    private static int GetOperandSize(System.Reflection.Emit.OperandType type)
    {
        switch (type)
        {
            case System.Reflection.Emit.OperandType.InlineNone:
                return 0;
            case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
            case System.Reflection.Emit.OperandType.ShortInlineI:
            case System.Reflection.Emit.OperandType.ShortInlineVar:
                return 1;
            case System.Reflection.Emit.OperandType.InlineVar:
                return 2;
            case System.Reflection.Emit.OperandType.InlineI8:
            case System.Reflection.Emit.OperandType.InlineR:
                return 8;
            case System.Reflection.Emit.OperandType.InlineSwitch:
                return -1;
            default:
                return 4;
        }
    }

    // ---- constants, attributes, annotations -------------------------------------------------

    /// <summary>
    /// The default values of fields: integers go to the Flags table, 64-bit values to Offsets,
    /// floats to Meta, doubles to Refs and strings to the name table. The field keeps the value's
    /// kind and row.
    /// </summary>
    private void ReadConstants()
    {
        ArrayList rows = tables.ConstantTable.Entries;
        ArrayList fields = records.Fields.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            RecordSectionReaderB.Slot row = rows[i] as RecordSectionReaderB.Slot;
            if (row.ParentTable != 4 || row.ParentIndex < 1 || row.ParentIndex >= fields.Count)
            {
                continue;
            }
            Layout.FieldRow field = fields[row.ParentIndex] as Layout.FieldRow;
            reader.SetPosition(blobStart + row.ValueIndex);
            int length = this.ReadCompressed();
            field.ConstantKind = this.GetConstantToken(row.Type);
            switch (row.Type)
            {
                case 2:
                case 4:
                case 5:
                    field.ConstantIndex = this.AddUInt(reader.ReadByte());
                    break;
                case 3:
                case 6:
                case 7:
                    field.ConstantIndex = this.AddUInt(reader.ReadUInt16());
                    break;
                case 8:
                case 9:
                    field.ConstantIndex = this.AddUInt(reader.ReadUInt32());
                    break;
                case 10:
                case 11:
                    ULongTable.ULongEntry longValue = new ULongTable.ULongEntry();
                    longValue.Value = reader.ReadUInt64();
                    records.Section19.entries.Add(longValue);
                    field.ConstantIndex = records.Section19.entries.Count - 1;
                    break;
                case 12:
                    SingleTable.SingleEntry single = new SingleTable.SingleEntry();
                    single.Value = reader.ReadSingle();
                    records.Section15.entries.Add(single);
                    field.ConstantIndex = records.Section15.entries.Count - 1;
                    break;
                case 13:
                    DoubleTable.DoubleEntry doubleValue = new DoubleTable.DoubleEntry();
                    doubleValue.Value = reader.ReadDouble();
                    records.Section16.entries.Add(doubleValue);
                    field.ConstantIndex = records.Section16.entries.Count - 1;
                    break;
                case 14:
                    field.ConstantIndex = names.Intern(reader.ReadUnicodeString(length));
                    break;
                default:
                    field.ConstantIndex = 0;
                    break;
            }
        }
    }

    private int AddUInt(uint value)
    {
        UintTable.UintEntry entry = new UintTable.UintEntry();
        entry.Value = value;
        records.Section17.entries.Add(entry);
        return records.Section17.entries.Count - 1;
    }

    /// <summary>
    /// One custom attribute record per CustomAttribute row, in row order, which is sorted by owner;
    /// each owner then keeps its run (count and first row).
    /// </summary>
    private void ReadCustomAttributes()
    {
        ArrayList rows = tables.CustomAttributeTable.Entries;
        CustomAttributeTable table = records.Section23;
        // HasCustomAttribute tag of each owner table, by table number.
        int[] tags = new int[] { 7, 2, 3, -1, 1, -1, 0, -1, 4, 5, 6, -1, -1, -1, 8, -1, -1, 11, -1, -1, 10, -1, -1, 9, -1, -1, 12, 13, -1, -1, -1, -1, 14, -1, -1, 15, -1, -1, 16, 17, 18 };
        int previousKind = -1;
        int previousIndex = -1;
        int runStart = 0;
        for (int i = 1; i < rows.Count; i++)
        {
            OperandMappingTable.OperandMapping row = rows[i] as OperandMappingTable.OperandMapping;
            CustomAttributeTable.ResourceEntry entry = new CustomAttributeTable.ResourceEntry();
            entry.Kind = (byte)(row.parentTable < tags.Length && tags[row.parentTable] >= 0 ? tags[row.parentTable] : 255);
            // The constructor's table (6 MethodDef, 10 MemberRef) as its CustomAttributeType tag.
            entry.Flags = (byte)(row.typeTable == 6 ? 2 : 3);
            entry.Offset = row.typeIndex;
            reader.SetPosition(blobStart + row.valueIndex);
            int length = this.ReadCompressed();
            entry.Data = reader.ReadBytes(length);
            table.entries.Add(entry);
            int index = table.entries.Count - 1;
            if (row.parentTable != previousKind || row.parentIndex != previousIndex)
            {
                runStart = index;
                previousKind = row.parentTable;
                previousIndex = row.parentIndex;
            }
            this.SetAttributeRun(row.parentTable, row.parentIndex, runStart, index - runStart + 1);
        }
    }

    private void SetAttributeRun(int table, int row, int start, int count)
    {
        if (row < 1)
        {
            return;
        }
        switch (table)
        {
            case 2:
                if (row < records.TypeDefs.entries.Count)
                {
                    TableBuilder.MethodEntry type = records.TypeDefs.entries[row] as TableBuilder.MethodEntry;
                    type.Extra = start;
                    type.SmallTag = (short)count;
                }
                break;
            case 4:
                if (row < records.Fields.entries.Count)
                {
                    Layout.FieldRow field = records.Fields.entries[row] as Layout.FieldRow;
                    field.AttributeStart = start;
                    field.AttributeCount = (short)count;
                }
                break;
            case 6:
                if (row < records.Methods.entries.Count)
                {
                    EntryTable.EntryRecord method = records.Methods.entries[row] as EntryTable.EntryRecord;
                    method.Length = start;
                    method.Group = (short)count;
                }
                break;
            case 20:
                ValueItem item = eventNodes[row] as ValueItem;
                if (item != null)
                {
                    item.Size = start;
                    item.SortOrder = (short)count;
                }
                break;
            case 23:
                PooledNameSymbol property = propertyNodes[row] as PooledNameSymbol;
                if (property != null)
                {
                    property.Token = start;
                    property.Offset = (short)count;
                }
                SavedItem indexer = propertyNodes[row] as SavedItem;
                if (indexer != null)
                {
                    indexer.Extra = start;
                    indexer.Code = (short)count;
                }
                break;
            case 8:
                if (row < records.Params.entries.Count)
                {
                    FlagRecordCollection.FlagRecord param = records.Params.entries[row] as FlagRecordCollection.FlagRecord;
                    param.Tag = start;
                    param.Priority = (short)count;
                }
                break;
        }
    }

    /// <summary>
    /// Makes the per-row annotation lists and reads the marshalling descriptors of the FieldMarshal
    /// rows: the native type and, for arrays, the element type.
    /// </summary>
    private void ReadMarshalInfo()
    {
        this.typeAnnotations = new ArrayList[records.TypeDefs.entries.Count];
        this.methodAnnotations = new ArrayList[records.Methods.entries.Count];
        this.fieldAnnotations = new ArrayList[records.Fields.entries.Count];
        this.paramAnnotations = new ArrayList[records.Params.entries.Count];
        ArrayList rows = tables.FieldMarshalTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            SmallRecord.SlotEntry row = rows[i] as SmallRecord.SlotEntry;
            reader.SetPosition(blobStart + row.NativeTypeIndex);
            int length = this.ReadCompressed();
            ReferenceTable.Entry descriptor = new ReferenceTable.Entry();
            if (length > 0)
            {
                descriptor.Value = reader.ReadByte();
            }
            if (length > 1)
            {
                descriptor.Extra = reader.ReadByte();
            }
            this.descriptors.Add(descriptor);
        }
    }

    /// <summary>
    /// Attaches each marshalling descriptor to its field or parameter (FieldMarshal rows, in the
    /// same order ReadMarshalInfo read them).
    /// </summary>
    private void ReadFieldMarshal()
    {
        ArrayList rows = tables.FieldMarshalTable.Entries;
        for (int i = 1; i < rows.Count; i++)
        {
            SmallRecord.SlotEntry row = rows[i] as SmallRecord.SlotEntry;
            LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
            entry.Kind = 2;
            entry.Value = this.descriptors.Count - rows.Count + i;
            AnnotationList.Annotation annotation = this.CreateLayoutAnnotation();
            ArrayList[] owners = row.ParentTable == 4 ? this.fieldAnnotations : this.paramAnnotations;
            if (row.ParentIndex > 0 && row.ParentIndex < owners.Length)
            {
                if (owners[row.ParentIndex] == null)
                {
                    owners[row.ParentIndex] = new ArrayList();
                }
                owners[row.ParentIndex].Add(annotation);
            }
            records.Layouts.entries.Add(entry);
        }
    }

    /// <summary>
    /// The initial data of fields mapped to an RVA (array initializers). Its size is the class size
    /// of the field's value type; the bytes go to Blobs and the field keeps their row.
    /// </summary>
    private void ReadFieldRvas()
    {
        tables.FieldRvaReader.WriteTo(reader);
        ArrayList rows = tables.FieldRvaReader.Entries;
        ArrayList layouts = tables.ClassLayoutTable.Entries;
        ArrayList fields = records.Fields.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            IndexedPairListSerializer.IndexedPair row = rows[i] as IndexedPairListSerializer.IndexedPair;
            if (row.Field < 1 || row.Field >= fields.Count)
            {
                continue;
            }
            Layout.FieldRow field = fields[row.Field] as Layout.FieldRow;
            if (field.SourceId != Token.DefinedType)
            {
                continue;
            }
            int size = 0;
            for (int j = 1; j < layouts.Count; j++)
            {
                RecordTable.RecordEntry layout = layouts[j] as RecordTable.RecordEntry;
                if (layout.Parent == field.Position)
                {
                    size = layout.ClassSize;
                    break;
                }
            }
            int start = segments.Translate(row.Rva);
            if (size <= 0 || start == -1)
            {
                continue;
            }
            reader.SetPosition(start);
            field.ConstantKind = Token.RawSignature;
            field.ConstantIndex = blobs.Add(reader.ReadBytes(size));
        }
    }

    /// <summary>
    /// Declarative security is not shown, so its rows are read past and nothing is attached.
    /// </summary>
    private void ReadSecurity()
    {
    }

    /// <summary>
    /// Resources embedded with a resource-reader header are kept as they are; their entries are
    /// not split up.
    /// </summary>
    private void ReadResourceTypes()
    {
    }

    // ---- signatures -------------------------------------------------------------------------

    /// <summary>
    /// Decodes the signatures of fields, methods (return type, parameter types, parameter count)
    /// and member references (which get their records and parameter rows here).
    /// </summary>
    private void ReadSignatures()
    {
        ArrayList fields = records.Fields.entries;
        for (int i = 1; i < fields.Count; i++)
        {
            Layout.FieldRow field = fields[i] as Layout.FieldRow;
            // A type this reader does not know (a generic one) leaves the field without a type, as
            // it leaves a method without parameters, instead of failing the whole load.
            try
            {
                reader.SetPosition(blobStart + field.Signature);
                this.ReadCompressed();
                reader.ReadByte();
                this.ReadTypeInto(out field.SourceId, out field.Position, out field.Modifiers);
            }
            catch (SignatureException)
            {
                field.SourceId = Token.Unknown;
            }
        }
        // A property's type follows its header byte and parameter count; an indexer's parameter
        // types follow its type.
        ArrayList properties = tables.Properties.Entries;
        foreach (DictionaryEntry pair in propertyNodes)
        {
            PooledNameSymbol property = pair.Value as PooledNameSymbol;
            SavedItem indexer = pair.Value as SavedItem;
            try
            {
                reader.SetPosition(blobStart + (properties[(int)pair.Key] as PropertyTable.PropertyRow).SignatureOffset);
                this.ReadCompressed();
                reader.ReadByte();
                int count = this.ReadCompressed();
                if (property != null)
                {
                    this.ReadTypeInto(out property.Attributes, out property.Flags, out property.Modifier);
                    continue;
                }
                Token kind;
                this.ReadTypeInto(out kind, out indexer.Flags, out indexer.Level);
                indexer.Modifier = (byte)kind;
                indexer.Items = new ItemEntry[count];
                for (int j = 0; j < count; j++)
                {
                    this.ReadTypeInto(out kind, out indexer.Items[j].Value, out indexer.Items[j].Size);
                    indexer.Items[j].Tag = (byte)kind;
                }
            }
            catch (SignatureException)
            {
                if (property != null)
                    property.Attributes = Token.Unknown;
                else
                    indexer.Items = new ItemEntry[0];
            }
        }
        ArrayList methods = records.Methods.entries;
        ArrayList parameters = records.Params.entries;
        int paramRows = parameters.Count;
        for (int i = 1; i < methods.Count; i++)
        {
            EntryTable.EntryRecord method = methods[i] as EntryTable.EntryRecord;
            int nextStart = i + 1 < methods.Count ? (methods[i + 1] as EntryTable.EntryRecord).Start : paramRows;
            try
            {
                reader.SetPosition(blobStart + method.Size);
                this.ReadCompressed();
                method.CallingConvention = reader.ReadByte();
                int count = this.ReadCompressed();
                // Parameters that have no Param rows (as in compiler-made methods) get records of
                // their own after the rows, so that their types are kept all the same.
                if (count > 0 && (method.Start < 1 || method.Start >= nextStart))
                {
                    method.Start = parameters.Count;
                    nextStart = method.Start + count;
                    for (int j = 0; j < count; j++)
                    {
                        parameters.Add(new FlagRecordCollection.FlagRecord());
                    }
                }
                int size;
                byte modifiers;
                this.ReadTypeInto(out method.ReturnKind, out size, out modifiers);
                method.Size = size;
                method.Priority = modifiers;
                int rows = 0;
                for (int j = 0; j < count; j++)
                {
                    Token kind;
                    int index;
                    byte mods;
                    this.ReadTypeInto(out kind, out index, out mods);
                    int row = method.Start + j;
                    if (method.Start > 0 && row < nextStart && row < parameters.Count)
                    {
                        FlagRecordCollection.FlagRecord param = parameters[row] as FlagRecordCollection.FlagRecord;
                        param.Category = kind;
                        param.Length = index;
                        param.Mode = mods;
                        if ((mods & 16) != 0)
                        {
                            param.Flags |= 1;
                        }
                        rows++;
                    }
                }
                method.Layer = (short)rows;
            }
            catch (SignatureException)
            {
                method.Layer = 0;
            }
        }
        this.ReadMemberRefSignatures();
    }

    private void ReadMemberRefSignatures()
    {
        ArrayList rows = tables.MemberRefs.Entries;
        ArrayList memberRefs = records.MemberRefs.entries;
        ArrayList parameterTypes = records.ParamTypes.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            OperandTable.OperandEntry row = rows[i] as OperandTable.OperandEntry;
            ModifierTable.ModifierEntry entry = new ModifierTable.ModifierEntry();
            entry.SubFlags = (byte)row.ClassTable;
            entry.DefinitionIndex = row.ClassIndex;
            entry.NameIndex = this.ReadName(row.NameIndex);
            entry.Size = parameterTypes.Count;
            try
            {
                reader.SetPosition(blobStart + row.SignatureIndex);
                this.ReadCompressed();
                byte convention = reader.ReadByte();
                if ((convention & 15) == 6)
                {
                    // A field reference.
                    entry.Flags |= 4;
                    this.ReadTypeInto(out entry.ValueKind, out entry.Offset, out entry.Kind);
                }
                else
                {
                    // A method without an instance (no HASTHIS bit) is static.
                    if ((convention & 32) == 0)
                    {
                        entry.Flags |= 2;
                    }
                    int count = this.ReadCompressed();
                    this.ReadTypeInto(out entry.ValueKind, out entry.Offset, out entry.Kind);
                    for (int j = 0; j < count; j++)
                    {
                        DataRecordTable.DataRecord parameter = new DataRecordTable.DataRecord();
                        byte mods;
                        this.ReadTypeInto(out parameter.TypeKind, out parameter.TypeRow, out mods);
                        if ((mods & 16) != 0)
                        {
                            parameter.Flags |= 1;
                        }
                        parameterTypes.Add(parameter);
                    }
                    entry.Rank = (short)count;
                }
            }
            catch (SignatureException)
            {
                entry.Rank = 0;
            }
            memberRefs.Add(entry);
        }
    }

    /// <summary>
    /// Reads one type at the reader's position and gives its kind, row and modifier byte.
    /// </summary>
    private void ReadTypeInto(out Token kind, out int index, out byte modifiers)
    {
        this.operand.Reset();
        this.operand.isByRef = false;
        this.depth = 0;
        this.ReadElementType();
        kind = this.operand.kind;
        index = this.operand.argument;
        if (kind == Token.RawSignature)
        {
            index = blobs.Add(this.operand.rawBytes);
        }
        int mods = this.operand.repeatCount & 15;
        if (this.operand.isByRef)
        {
            mods |= 16;
        }
        if (this.operand.hasVolatile)
        {
            mods |= 32;
        }
        if (this.operand.hasUnaligned)
        {
            mods |= 64;
        }
        modifiers = (byte)mods;
    }

    /// <summary>
    /// One element of a signature. Primitive types also count as one level of depth, so that an
    /// array of them is kept as raw signature bytes (see ReadTypeArgument).
    /// </summary>
    private void ReadElementType()
    {
        byte code = reader.ReadByte();
        switch (this.GetElementType(code))
        {
            case ElementType.Void:
                this.SetPrimitive(Token.Other);
                break;
            case ElementType.Boolean:
                this.SetPrimitive(Token.Bool);
                break;
            case ElementType.Char:
                this.SetPrimitive(Token.Char);
                break;
            case ElementType.Int8:
                this.SetPrimitive(Token.SByte);
                break;
            case ElementType.UInt8:
                this.SetPrimitive(Token.Byte);
                break;
            case ElementType.Int16:
                this.SetPrimitive(Token.Short);
                break;
            case ElementType.UInt16:
                this.SetPrimitive(Token.UShort);
                break;
            case ElementType.Int32:
                this.SetPrimitive(Token.Int);
                break;
            case ElementType.UInt32:
                this.SetPrimitive(Token.UInt);
                break;
            case ElementType.Int64:
                this.SetPrimitive(Token.Long);
                break;
            case ElementType.UInt64:
                this.SetPrimitive(Token.ULong);
                break;
            case ElementType.Single:
                this.SetPrimitive(Token.Float);
                break;
            case ElementType.Double:
                this.SetPrimitive(Token.Double);
                break;
            case ElementType.String:
                this.SetPrimitive(Token.String);
                break;
            case ElementType.Object:
                this.SetPrimitive(Token.Object);
                break;
            case ElementType.IntPtr:
            case ElementType.FnPtr:
                if (code == 27)
                {
                    this.SkipMethodSignature();
                }
                this.SetPrimitive(Token.NativeInt);
                break;
            case ElementType.UIntPtr:
                this.SetPrimitive(Token.NativeUInt);
                break;
            case ElementType.TypedByRef:
                this.SetPrimitive(Token.TypedReference);
                break;
            case ElementType.Class:
            case ElementType.ValueType:
                this.ReadTypeDefOrRef();
                this.ResolveKnownPrimitive();
                break;
            case ElementType.Ptr:
                this.ReadRepeated();
                break;
            case ElementType.ByRef:
                this.operand.isByRef = true;
                this.ReadModifiedType();
                break;
            case ElementType.CModReqd:
                // modreq(IsVolatile) is the only required modifier the compilers emit on fields.
                this.ReadCompressed();
                this.ReadVolatile();
                break;
            case ElementType.CModOpt:
                this.ReadCompressed();
                this.ReadModifiedType();
                break;
            case ElementType.Pinned:
                this.ReadUnaligned();
                break;
            case ElementType.Sentinel:
                this.ReadModifiedType();
                break;
            case ElementType.Array:
            case ElementType.SzArray:
                if (this.depth > 0 || this.inArray)
                {
                    if (code == 20)
                    {
                        this.ReadArrayShape();
                    }
                    else
                    {
                        this.ReadVector();
                    }
                }
                else
                {
                    this.inArray = true;
                    try
                    {
                        this.ReadTypeArgument();
                    }
                    finally
                    {
                        this.inArray = false;
                    }
                }
                break;
            default:
                throw new SignatureException();
        }
    }

    private bool inArray;

    private void ReadModifiedType()
    {
        this.ReadElementType();
    }

    private void SetPrimitive(Token kind)
    {
        this.operand.kind = kind;
        this.operand.argument = 0;
        this.depth++;
    }

    /// <summary>
    /// A class or value type that is one of the primitive types (a TypeRef to System.Int32, or a
    /// TypeDef in the core library) is given its primitive kind.
    /// </summary>
    private void ResolveKnownPrimitive()
    {
        int table = this.operand.kind == Token.DefinedType ? 2 : this.operand.kind == Token.ReferencedType ? 1 : 0;
        if (table == 0 || table != (module.isSystemModule ? 2 : 1))
        {
            return;
        }
        if (knownTypes.TryGetEntry(this.operand.argument))
        {
            this.operand.kind = knownTypes.FoundKind;
            this.operand.argument = 0;
            this.depth++;
        }
    }

    private void SkipMethodSignature()
    {
        reader.ReadByte();
        int count = this.ReadCompressed();
        Token kind = this.operand.kind;
        for (int i = 0; i <= count; i++)
        {
            this.ReadElementType();
        }
        this.operand.kind = kind;
    }

    // ---- reflection ---------------------------------------------------------------------------

    /// <summary>
    /// Finds the runtime type of every type reference in the loaded assemblies, and marks the
    /// references to enums (and to enums that are sets of flags).
    /// </summary>
    private void ResolveRefTypes()
    {
        ArrayList rows = records.TypeRefs.entries;
        for (int i = 1; i < rows.Count; i++)
        {
            TypeRefTable.TypeRefRow row = rows[i] as TypeRefTable.TypeRefRow;
            System.Type type = null;
            try
            {
                type = this.FindRefType(row);
            }
            catch
            {
                type = null;
            }
            this.refTypes[i] = type;
            if (type != null && type.IsEnum)
            {
                row.Flags |= 1;
                if (type.IsDefined(typeof(System.FlagsAttribute), false))
                {
                    row.Flags |= 2;
                }
            }
        }
    }

    private System.Type FindRefType(TypeRefTable.TypeRefRow row)
    {
        string name = names.GetAt(row.NameIndex);
        if (row.ScopeTable == 1)
        {
            System.Type outer = this.refTypes[row.ScopeIndex];
            return outer == null ? null : outer.GetNestedType(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        }
        string space = records.Namespaces[row.NamespaceIndex];
        string fullName = space.Length > 0 ? space + "." + name : name;
        if (row.ScopeTable == 35 && this.references != null && row.ScopeIndex < this.references.Length && this.references[row.ScopeIndex] != null)
        {
            return this.references[row.ScopeIndex].GetType(fullName);
        }
        return this.loadedAssembly == null ? null : this.loadedAssembly.GetType(fullName);
    }

    /// <summary>
    /// The runtime type of a kind and row, or null when it cannot be had.
    /// </summary>
    private System.Type ResolveElementType(Token kind, int row)
    {
        switch (kind)
        {
            case Token.Bool:
                return typeof(bool);
            case Token.Char:
                return typeof(char);
            case Token.SByte:
                return typeof(sbyte);
            case Token.Byte:
                return typeof(byte);
            case Token.Short:
                return typeof(short);
            case Token.UShort:
                return typeof(ushort);
            case Token.Int:
                return typeof(int);
            case Token.UInt:
                return typeof(uint);
            case Token.Long:
                return typeof(long);
            case Token.ULong:
                return typeof(ulong);
            case Token.Float:
                return typeof(float);
            case Token.Double:
                return typeof(double);
            case Token.String:
                return typeof(string);
            case Token.Object:
                return typeof(object);
            case Token.NativeInt:
                return typeof(System.IntPtr);
            case Token.NativeUInt:
                return typeof(System.UIntPtr);
            case Token.DefinedType:
                return this.GetDefinedType(row);
            case Token.ReferencedType:
                return this.refTypes[row];
            case Token.DefinedTypeName:
            case Token.ReferencedTypeName:
                System.Type element = this.ResolveElementType(kind == Token.DefinedTypeName ? Token.DefinedType : Token.ReferencedType, row);
                return element == null ? null : element.MakeArrayType();
            default:
                return null;
        }
    }

    /// <summary>
    /// The runtime type of a by-reference parameter.
    /// </summary>
    private System.Type ResolveSpecType(Token kind, int row)
    {
        System.Type type = this.ResolveElementType(kind, row);
        return type == null ? null : type.MakeByRefType();
    }

    // ---- finishing ----------------------------------------------------------------------------

    /// <summary>
    /// An enum keeps the element type of its value field in Modifiers (ModifierEmitter writes it
    /// as the underlying type).
    /// </summary>
    private void MarkEditableType(TableBuilder.MethodEntry type)
    {
        ArrayList fields = records.Fields.entries;
        DefinitionNode node = type.Node as DefinitionNode;
        int end = type.ExtraB + type.SmallTagB;
        for (int i = type.ExtraB; i < end && i < fields.Count; i++)
        {
            Layout.FieldRow field = fields[i] as Layout.FieldRow;
            if (names.GetAt(field.NameIndex) == enumValueFieldName)
            {
                int kind = (int)field.SourceId;
                node.Modifiers = (byte)(kind >= 15 && kind <= 27 ? kind - 13 : 8);
                return;
            }
        }
        node.Modifiers = 8;
    }

    /// <summary>
    /// The module remembers its entry point method (the CLI header's entry point token).
    /// </summary>
    private void FinishTree()
    {
        uint token = context.Header.EntryPointToken;
        if ((token >> 24) == 6)
        {
            module.formatVersion = (int)(token & 16777215);
        }
        this.typeAnnotations = null;
        this.methodAnnotations = null;
        this.fieldAnnotations = null;
        this.paramAnnotations = null;
    }
}
