/// <summary>
/// Static name table for one block of entries that starts at BaseIndex in AttributesTable. Names,
/// NameLengths, IsPending and IsWritten are indexed relative to BaseIndex.
/// </summary>
internal class Constants
{
    private static int reservedCount;
    internal static int BaseIndex;
    internal static int EntryCount;
    internal static System.Collections.Hashtable RegisteredNames = new System.Collections.Hashtable();
    internal static string[] Names;
    internal static int[] NameLengths;
    internal static byte[] NameFlagBytes;
    internal static bool[] IsPending;
    internal static bool[] IsWritten;
    private static System.Collections.ArrayList pendingGroups = new System.Collections.ArrayList();
    private static string[] reservedNames;
    private static string extraText1 = Strings._134();
    private static string extraText2 = Strings._679();
    private static string extraText3 = Strings._746();
    private static string namePrefix = Symbols.KeyChar1();
    private static System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder(100);
    private static int nameCounter;
    private static int lastIndex;
    private static int renameCount;
    private static void RegisterName(string name)
    {
        if (!RegisteredNames.ContainsKey(name))
        {
            RegisteredNames.Add(name, null);
        }
    }

    /// <summary>
    /// Gives entry index the first name, prefix plus counter, that is neither reserved nor already in
    /// Names. With prefix P and counter 3 it tries P3, then P4 and so on. The name is stored
    /// through NamePool and in Names, and the entry is marked written.
    /// </summary>
    internal static void AssignUniqueName(int index)
    {
        string name;
        bool searching = true;
        do
        {
            name = namePrefix + nameCounter.ToString();
            if (IsNameFree(name))
            {
                searching = false;
            }
            // The counter also moves past the name that was taken, so the next call starts at the
            // following number.
            nameCounter++;
        }
        while (searching);
        renameCount++;
        lastIndex = index;
        System.Collections.ArrayList tags = ResourceTable.AttributesTable.entries;
        AttributeTable.AttributeEntry entry = tags[BaseIndex + index] as AttributeTable.AttributeEntry;
        AppGlobals.NamePool.SetAt(entry.NameIndex, name);
        Names[index] = name;
        IsWritten[index] = true;
    }

    /// <summary>
    /// When exactly one entry has been renamed, it gets the bare prefix instead of prefix plus
    /// number, but only if that name is free.
    /// </summary>
    internal static void RenamePendingEntry()
    {
        if (renameCount == 1)
        {
            string name = namePrefix;
            if (IsNameFree(name))
            {
                System.Collections.ArrayList tags = ResourceTable.AttributesTable.entries;
                AttributeTable.AttributeEntry entry = tags[BaseIndex + lastIndex] as AttributeTable.AttributeEntry;
                AppGlobals.NamePool.SetAt(entry.NameIndex, name);
                Names[lastIndex] = name;
            }
        }
        return;
    }

    /// <summary>
    /// Checks the reserved names first, then every assigned name. Null slots are skipped. Each
    /// check is linear in EntryCount.
    /// </summary>
    internal static bool IsNameFree(string name)
    {
        if (reservedCount > 0)
        {
            for (int i = 0; i < reservedCount; i++)
            {
                if (reservedNames[i] == name)
                {
                    return false;
                }
            }
        }
        for (int i = 0; i < EntryCount; i++)
        {
            if (Names[i] != null && Names[i] == name)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Appends suffix to name. An underscore separates them when name ends in a digit, so "a1" with 2 gives
    /// "a1_2" rather than "a12". name must not be empty, because the last-character test throws on it.
    /// The builder is shared static state.
    /// </summary>
    internal static string BuildNameWithSuffix(string name, int suffix)
    {
        nameBuilder.Length = 0;
        if (char.IsDigit(name, name.Length - 1))
        {
            nameBuilder.Append(name);
            nameBuilder.Append('_');
            nameBuilder.Append(suffix);
        }
        else
        {
            nameBuilder.Append(name);
            nameBuilder.Append(suffix);
        }
        return nameBuilder.ToString();
    }

    /// <summary>
    /// For each group with at least one unwritten member, writes a blank line, the group header and
    /// the unwritten member names separated by ListSeparatorTrailingSpace, ending with StatementEnd. One more blank line
    /// follows the last group only if some group was written.
    /// </summary>
    internal static void EmitPendingRenames(CodeWriter writer)
    {
        if (pendingGroups.Count > 0)
        {
            bool anyWritten = false;
            for (int i = 0; i < pendingGroups.Count; i++)
            {
                LocalDeclarationGroup group = pendingGroups[i] as LocalDeclarationGroup;
                if (HasUnwrittenEntries(group))
                {
                    anyWritten = true;
                    writer.LineBreak();
                    IlWriter.WriteDeclarationType(writer, group.Kind, group.Offset, group.Level);
                    bool needsSeparator = false;
                    for (int j = 0; j < group.Members.Count; j++)
                    {
                        int index = group.Members[j];
                        if (!IsWritten[index])
                        {
                            if (needsSeparator)
                            {
                                writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
                            }
                            needsSeparator = true;
                            writer.Add(new ItemNameSegment(BaseIndex + index));
                        }
                    }
                    writer.Add(SyntaxTokens.StatementEnd);
                }
            }
            if (anyWritten)
            {
                writer.LineBreak();
            }
        }
    }

    /// <summary>
    /// Stops at the first member that is not yet written.
    /// </summary>
    private static bool HasUnwrittenEntries(LocalDeclarationGroup group)
    {
        bool found = false;
        for (int i = 0; i < group.Members.Count; i++)
        {
            if (!IsWritten[group.Members[i]])
            {
                found = true;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// Layout: Int16 entry count, one byte per entry (1 written, 0 not), Int16 group count, then
    /// each group's member count and member indices. Counts above 32767 do not fit the short casts.
    /// </summary>
    internal static void SaveNameTable(Writer writer)
    {
        writer.Write((short)EntryCount);
        for (int i = 0; i < EntryCount; i++)
        {
            if (IsWritten[i])
            {
                writer.Write((byte)1);
            }
            else
            {
                writer.Write((byte)0);
            }
        }
        writer.Write((short)pendingGroups.Count);
        for (int i = 0; i < pendingGroups.Count; i++)
        {
            LocalDeclarationGroup group = pendingGroups[i] as LocalDeclarationGroup;
            writer.Write(group.Members.Count);
            for (int j = 0; j < group.Members.Count; j++)
            {
                writer.Write(group.Members[j]);
            }
        }
    }

    /// <summary>
    /// Sets the table up for the locals of the entry about to be decompiled: their current names,
    /// nothing written yet, and one group per local type, in the order SaveNameTable and
    /// EmitPendingRenames expect.
    /// </summary>
    internal static void Prepare(EntryTable.EntryRecord record)
    {
        BaseIndex = record.Extent;
        EntryCount = record.Weight;
        Names = new string[EntryCount];
        NameLengths = new int[EntryCount];
        NameFlagBytes = new byte[EntryCount];
        IsPending = new bool[EntryCount];
        IsWritten = new bool[EntryCount];
        pendingGroups.Clear();
        nameCounter = 0;
        renameCount = 0;
        lastIndex = 0;
        System.Collections.ArrayList tags = ResourceTable.AttributesTable.entries;
        for (int i = 0; i < EntryCount; i++)
        {
            AttributeTable.AttributeEntry entry = tags[BaseIndex + i] as AttributeTable.AttributeEntry;
            Names[i] = AppGlobals.NamePool.GetAt(entry.NameIndex);
            NameLengths[i] = Names[i] == null ? 0 : Names[i].Length;
            LocalDeclarationGroup group = null;
            for (int j = 0; j < pendingGroups.Count; j++)
            {
                LocalDeclarationGroup candidate = pendingGroups[j] as LocalDeclarationGroup;
                if (candidate.Kind == entry.Kind && candidate.Offset == entry.TypeRow && candidate.Level == entry.Modifiers)
                {
                    group = candidate;
                    break;
                }
            }
            if (group == null)
            {
                group = new LocalDeclarationGroup();
                group.Kind = entry.Kind;
                group.Offset = entry.TypeRow;
                group.Level = entry.Modifiers;
                pendingGroups.Add(group);
            }
            group.Members.Add((short)i);
        }
    }

    internal static void LoadNameTable(CodeWriter writer, ByteReader reader, EntryTable.EntryRecord record)
    {
        Names = new string[record.Weight];
        System.Collections.ArrayList tags = ResourceTable.AttributesTable.entries;
        BaseIndex = record.Extent;
        for (int i = 0; i < record.Weight; i++)
        {
            AttributeTable.AttributeEntry entry = tags[BaseIndex + i] as AttributeTable.AttributeEntry;
            Names[i] = AppGlobals.NamePool.GetAt(entry.NameIndex);
        }
        int count = reader.ReadInt16();
        bool[] written = new bool[count];
        for (int i = 0; i < count; i++)
        {
            int marker = reader.ReadByte();
            // Any byte other than 1 counts as not written.
            if (marker == 1)
            {
                written[i] = true;
            }
        }
        count = reader.ReadInt16();
        if (count > 0)
        {
            bool anyWritten = false;
            for (int groupIndex = 0; groupIndex < count; groupIndex++)
            {
                bool wroteAny = false;
                bool isFirst = true;
                int memberCount = reader.ReadInt16();
                for (int j = 0; j < memberCount; j++)
                {
                    int member = reader.ReadInt16();
                    // member must be below the saved entry count, or this lookup throws.
                    if (!written[member])
                    {
                        AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[BaseIndex + member] as AttributeTable.AttributeEntry;
                        // The group header comes from the first unwritten member. A group whose
                        // members are all written emits nothing.
                        if (isFirst)
                        {
                            anyWritten = true;
                            writer.LineBreak();
                            IlWriter.WriteDeclarationType(writer, entry.Kind, entry.TypeRow, entry.Modifiers);
                            isFirst = false;
                        }
                        else
                        {
                            writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
                        }
                        wroteAny = true;
                        writer.Add(new ItemNameSegment(BaseIndex + member));
                    }
                }
                if (wroteAny)
                {
                    writer.Add(SyntaxTokens.StatementEnd);
                }
            }
            if (anyWritten)
            {
                writer.LineBreak();
            }
        }
    }
}
