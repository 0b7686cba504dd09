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
    private static void RegisterName(string x)
    {
        if (!RegisteredNames.ContainsKey(x))
        {
            RegisteredNames.Add(x, null);
        }
    }

    /// <summary>
    /// Gives entry x the first name, prefix plus counter, that is neither reserved nor already in
    /// Names. With prefix P and counter 3 it tries P3, then P4 and so on. The name is stored
    /// through NamePool and in Names, and the entry is marked written.
    /// </summary>
    internal static void AssignUniqueName(int x)
    {
        string y;
        bool searching = true;
        do
        {
            y = namePrefix + nameCounter.ToString();
            if (IsNameFree(y))
            {
                searching = false;
            }
            // The counter also moves past the name that was taken, so the next call starts at the
            // following number.
            nameCounter++;
        }
        while (searching);
        renameCount++;
        lastIndex = x;
        System.Collections.ArrayList tags = ResourceTable.AttributesTable.entries;
        AttributeTable.AttributeEntry entry = tags[BaseIndex + x] as AttributeTable.AttributeEntry;
        AppGlobals.NamePool.SetAt(entry.NameIndex, y);
        Names[x] = y;
        IsWritten[x] = true;
    }

    /// <summary>
    /// When exactly one entry has been renamed, it gets the bare prefix instead of prefix plus
    /// number, but only if that name is free.
    /// </summary>
    internal static void RenamePendingEntry()
    {
        if (renameCount == 1)
        {
            string x = namePrefix;
            if (IsNameFree(x))
            {
                System.Collections.ArrayList y = ResourceTable.AttributesTable.entries;
                AttributeTable.AttributeEntry entry = y[BaseIndex + lastIndex] as AttributeTable.AttributeEntry;
                AppGlobals.NamePool.SetAt(entry.NameIndex, x);
                Names[lastIndex] = x;
            }
        }
        return;
    }

    /// <summary>
    /// Checks the reserved names first, then every assigned name. Null slots are skipped. Each
    /// check is linear in EntryCount.
    /// </summary>
    internal static bool IsNameFree(string x)
    {
        if (reservedCount > 0)
        {
            for (int y = 0; y < reservedCount; y++)
            {
                if (reservedNames[y] == x)
                {
                    return false;
                }
            }
        }
        for (int i = 0; i < EntryCount; i++)
        {
            if (Names[i] != null && Names[i] == x)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Appends y to x. An underscore separates them when x ends in a digit, so "a1" with 2 gives
    /// "a1_2" rather than "a12". x must not be empty, because the last-character test throws on it.
    /// The builder is shared static state.
    /// </summary>
    internal static string BuildNameWithSuffix(string x, int y)
    {
        nameBuilder.Length = 0;
        if (char.IsDigit(x, x.Length - 1))
        {
            nameBuilder.Append(x);
            nameBuilder.Append('_');
            nameBuilder.Append(y);
        }
        else
        {
            nameBuilder.Append(x);
            nameBuilder.Append(y);
        }
        return nameBuilder.ToString();
    }

    /// <summary>
    /// For each group with at least one unwritten member, writes a blank line, the group header and
    /// the unwritten member names separated by ListSeparatorTrailingSpace, ending with StatementEnd. One more blank line
    /// follows the last group only if some group was written.
    /// </summary>
    internal static void EmitPendingRenames(CodeWriter x)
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
                    x.LineBreak();
                    IlWriter.WriteDeclarationType(x, group.Kind, group.Offset, group.Level);
                    bool needsSeparator = false;
                    for (int j = 0; j < group.Members.Count; j++)
                    {
                        int index = group.Members[j];
                        if (!IsWritten[index])
                        {
                            if (needsSeparator)
                            {
                                x.Add(SyntaxTokens.ListSeparatorTrailingSpace);
                            }
                            needsSeparator = true;
                            x.Add(new ItemNameSegment(BaseIndex + index));
                        }
                    }
                    x.Add(SyntaxTokens.StatementEnd);
                }
            }
            if (anyWritten)
            {
                x.LineBreak();
            }
        }
    }

    /// <summary>
    /// Stops at the first member that is not yet written.
    /// </summary>
    private static bool HasUnwrittenEntries(LocalDeclarationGroup x)
    {
        bool found = false;
        for (int i = 0; i < x.Members.Count; i++)
        {
            if (!IsWritten[x.Members[i]])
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
    internal static void SaveNameTable(Writer x)
    {
        x.Write((short)EntryCount);
        for (int y = 0; y < EntryCount; y++)
        {
            if (IsWritten[y])
            {
                x.Write((byte)1);
            }
            else
            {
                x.Write((byte)0);
            }
        }
        x.Write((short)pendingGroups.Count);
        for (int i = 0; i < pendingGroups.Count; i++)
        {
            LocalDeclarationGroup group = pendingGroups[i] as LocalDeclarationGroup;
            x.Write(group.Members.Count);
            for (int j = 0; j < group.Members.Count; j++)
            {
                x.Write(group.Members[j]);
            }
        }
    }

    /// <summary>
    /// Sets the table up for the locals of the entry about to be decompiled: their current names,
    /// nothing written yet, and one group per local type, in the order SaveNameTable and
    /// EmitPendingRenames expect.
    /// </summary>
    internal static void Prepare(EntryTable.EntryRecord x)
    {
        BaseIndex = x.Extent;
        EntryCount = x.Weight;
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

    internal static void LoadNameTable(CodeWriter x, ByteReader y, EntryTable.EntryRecord record)
    {
        Names = new string[record.Weight];
        System.Collections.ArrayList tags = ResourceTable.AttributesTable.entries;
        BaseIndex = record.Extent;
        for (int i = 0; i < record.Weight; i++)
        {
            AttributeTable.AttributeEntry entry = tags[BaseIndex + i] as AttributeTable.AttributeEntry;
            Names[i] = AppGlobals.NamePool.GetAt(entry.NameIndex);
        }
        int count = y.ReadInt16();
        bool[] written = new bool[count];
        for (int i = 0; i < count; i++)
        {
            int flag = y.ReadByte();
            // Any byte other than 1 counts as not written.
            if (flag == 1)
            {
                written[i] = true;
            }
        }
        count = y.ReadInt16();
        if (count > 0)
        {
            bool anyWritten = false;
            for (int g = 0; g < count; g++)
            {
                bool wroteAny = false;
                bool isFirst = true;
                int memberCount = y.ReadInt16();
                for (int j = 0; j < memberCount; j++)
                {
                    int member = y.ReadInt16();
                    // member must be below the saved entry count, or this lookup throws.
                    if (!written[member])
                    {
                        AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[BaseIndex + member] as AttributeTable.AttributeEntry;
                        // The group header comes from the first unwritten member. A group whose
                        // members are all written emits nothing.
                        if (isFirst)
                        {
                            anyWritten = true;
                            x.LineBreak();
                            IlWriter.WriteDeclarationType(x, entry.Kind, entry.TypeRow, entry.Modifiers);
                            isFirst = false;
                        }
                        else
                        {
                            x.Add(SyntaxTokens.ListSeparatorTrailingSpace);
                        }
                        wroteAny = true;
                        x.Add(new ItemNameSegment(BaseIndex + member));
                    }
                }
                if (wroteAny)
                {
                    x.Add(SyntaxTokens.StatementEnd);
                }
            }
            if (anyWritten)
            {
                x.LineBreak();
            }
        }
    }
}
